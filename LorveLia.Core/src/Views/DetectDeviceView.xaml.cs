/*
 * Code-behind for the device detection control. It registers an int dependency property named
 * ItemIndex, which defaults to -1, and otherwise only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace LorveLia.Core.Views
{
    /// <summary>
    ///     Interaction logic for DetectDeviceView.xaml
    /// </summary>
    public partial class DetectDeviceView : UserControl
    {
        #region "Dependency Property"
        public static readonly DependencyProperty ItemIndex = DependencyProperty.Register("ItemIndex", typeof (int), typeof (DetectDeviceView), new PropertyMetadata(-1));
        #endregion
        public DetectDeviceView()
        {
            InitializeComponent();
        }
    }
}
