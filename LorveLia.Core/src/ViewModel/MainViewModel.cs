/*
 * Builds the main window state: the version text and the tab collection. At design time a fixed
 * version string is shown; otherwise the version comes from the executing assembly's file version.
 * The registry service is resolved in both cases. The customer and measurement view models are
 * taken from a new ViewModelLocator. CustomerViewModel marks itself selected when it loads
 * customers from the command line, so the measurement tab becomes the default only when it does
 * not.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using LorveLia.Core.Interface;

namespace LorveLia.Core.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        private readonly ObservableCollection<BaseViewModelChild> settings;

        public string Version { get; private set; }

        public ObservableCollection<BaseViewModelChild> Settings
        {
            get { return settings; }
        }

        public MainViewModel()
        {
            if (IsInDesignMode)
            {

                // Code runs in Blend --> create design time data.
                // Startup Version
                Version = "1.2.3.4";

                // Get Registry Service
                SimpleIoc.Default.GetInstance<IRegistryService>();
            }
            else
            {
                // Code runs "for real"

                // Startup Version
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                // FileVersion is null when the assembly carries no version resource.
                Version = fileVersion.FileVersion;

                // Get Registry Service
                SimpleIoc.Default.GetInstance<IRegistryService>();
            }

            CustomerViewModel customerViewModel = new ViewModelLocator().CustomerControl;
            MeasurementViewModel measurementViewModel = new ViewModelLocator().MeasurementControl;
            
            // Select default app
            if (!customerViewModel.IsSelected && !measurementViewModel.IsSelected)
                measurementViewModel.IsSelected = true;
            //Starting tabs
            settings = new ObservableCollection<BaseViewModelChild>
            {
                customerViewModel,
                measurementViewModel
            };
        }
    }
}
