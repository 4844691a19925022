using System.Windows.Controls;

namespace LorveLia.Core.Views
{
    /// <summary>
    /// Interaction logic for CustomerView.xaml
    /// </summary>
    public partial class CustomerView : UserControl
    {
        public CustomerView()
        {
            // Named controls such as lvCustomers and btnSave stay null until this returns.
            InitializeComponent();
        } 
    }
}
