using System.Windows;
using LorveLia.Core.ViewModel;

namespace LorveLia.Core
{
    /// <summary>
    /// The application: its resource "Locator" builds the services and view models, and MainWindow
    /// is its start.
    /// </summary>
    public partial class App : Application
    {
        private void OnExit(object sender, ExitEventArgs e)
        {
            ViewModelLocator.Cleanup();
        }
    }
}
