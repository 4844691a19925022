/*
 * Exposes view models to XAML bindings. Each getter asks the default SimpleIoc container, which
 * returns the same default instance every time for a type.
 */
using System.Collections.Concurrent;
using GalaSoft.MvvmLight.Ioc;

namespace LorveLia.Core.ViewModel
{
    public partial class ViewModelLocator
    {
        public MainViewModel Main
        {
            get
            {
                return SimpleIoc.Default.GetInstance<MainViewModel>();
            }
        }

        public DetectDeviceViewModel DetectControl
        {
            get
            {
                return SimpleIoc.Default.GetInstance<DetectDeviceViewModel>();
            }
        }
    }
}
