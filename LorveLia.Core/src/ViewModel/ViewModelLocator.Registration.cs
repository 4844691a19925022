using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Hid.Core.Interfaces;
using Hid.Wpf.Hid;
using LorveLia.Core.Interface;
using LorveLia.Core.Service;

namespace LorveLia.Core.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public partial class ViewModelLocator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelLocator"/> class.
        /// </summary>
        public ViewModelLocator()
        {
            // Both branches register the same services, except that IRegistryService is registered
            // only at run time.
            if (ViewModelBase.IsInDesignModeStatic)
            {
                // Create design time view services and models
                SimpleIoc.Default.Register<IDataService, DataService>();
                SimpleIoc.Default.Register<IXmlDecoderService, XmlDecoderService>();
                SimpleIoc.Default.Register<IXmlEncoderService, XmlEncoderService>();
                SimpleIoc.Default.Register<IDeviceFinder, DeviceFinder>();
                SimpleIoc.Default.Register<IListService, ListService>();
            }
            else
            {
                // Create run time view services and models
                SimpleIoc.Default.Register<IDataService, DataService>();
                SimpleIoc.Default.Register<IXmlDecoderService, XmlDecoderService>();
                SimpleIoc.Default.Register<IXmlEncoderService, XmlEncoderService>();
                SimpleIoc.Default.Register<IDeviceFinder, DeviceFinder>();
                SimpleIoc.Default.Register<IListService, ListService>();
                SimpleIoc.Default.Register<IRegistryService, RegistryService>();
            }

            // Register the view models
            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<DetectDeviceViewModel>();
            SimpleIoc.Default.Register<CustomerViewModel>();
            SimpleIoc.Default.Register<MeasurementViewModel>();
        }

        /// <summary>
        /// Gets the Root View.
        /// </summary>
        public MainViewModel MainViewControl
        {
            get
            {
                return SimpleIoc.Default.GetInstance<MainViewModel>();
            }
        }

        /// <summary>
        /// Gets the Child Views
        /// </summary>
        public CustomerViewModel CustomerControl
        {
            get
            {
                return SimpleIoc.Default.GetInstance<CustomerViewModel>();
            }
        }

        public DetectDeviceViewModel DetectDeviceControl
        {
            get
            {
                return SimpleIoc.Default.GetInstance<DetectDeviceViewModel>();
            }
        }

        public MeasurementViewModel MeasurementControl
        {
            get
            {
                return SimpleIoc.Default.GetInstance<MeasurementViewModel>();
            }
        }

        /// <summary>
        /// Broadcasts the Cleanup message to all VM's
        /// This method should be called by the application prior to termination
        /// </summary>
        public static void PrepareForCleanUp()
        {
            // Sends a bare bool through the default Messenger. Receivers registered for bool treat
            // it as the signal to clean up.
            Messenger.Default.Send(true);
        }

        /// <summary>
        ///     Unregisters all services and viewmodels and resets the messenger
        /// </summary>
        public static void Cleanup()
        {
            // Clear the remaining infrastructure
            SimpleIoc.Default.Unregister<IDeviceFinder>();
            SimpleIoc.Default.Unregister<IListService>();
            SimpleIoc.Default.Unregister<IDataService>();
            SimpleIoc.Default.Unregister<IXmlDecoderService>();
            SimpleIoc.Default.Unregister<IXmlEncoderService>();
            SimpleIoc.Default.Unregister<IRegistryService>();

            // App View/ VM
            SimpleIoc.Default.Unregister<CustomerViewModel>();
            SimpleIoc.Default.Unregister<MeasurementViewModel>();
            SimpleIoc.Default.Unregister<DetectDeviceViewModel>();
            SimpleIoc.Default.Unregister<MainViewModel>();

            // Reset comes last, so receivers that unregister while the view models are being
            // disposed still find the messenger they registered with.
            Messenger.Reset();
        }
    }
}
