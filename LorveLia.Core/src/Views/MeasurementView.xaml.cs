using System.Windows.Controls;

namespace LorveLia.Core.Views
{
    /// <summary>
    ///     Interaction logic for MeasurementView.xaml
    /// </summary>
    public partial class MeasurementView : UserControl
    {
        /// <summary>
        /// Loads the XAML-defined layout; the view model is bound from the markup.
        /// </summary>
        public MeasurementView()
        {
            InitializeComponent();
        }
    }
}
