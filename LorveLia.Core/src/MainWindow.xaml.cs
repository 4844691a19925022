using System.ComponentModel;
using System.Windows;
using LorveLia.Core.ViewModel;

namespace LorveLia.Core
{
    /// <summary>
    /// The main window: the device list above the tabs of MainViewModel.Settings.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each tab's Shutdown writes its result file before the window goes.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            ViewModelLocator.PrepareForCleanUp();
            base.OnClosing(e);
        }
    }
}
