/*
 * Shows the devices that the list service reports and lets the user choose one. Choosing sends the
 * device's name as a string on the default messenger, and each BaseViewModelChild receives it and
 * tries to connect. A refresh command asks the service to rebuild its list.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using LorveLia.Core.Interface;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Hid.Core.Interfaces;

namespace LorveLia.Core.ViewModel
{
    public class DetectDeviceViewModel : ViewModelBase
    {
        #region "Methoden"
        private readonly IListService _listService;

        public IAvailableDevice SelectedDevice { get; set; }

        public DetectDeviceViewModel()//Parameterless Constructor needed -> Connection to GUI
        {
            if (IsInDesignMode)
            {
                _listService = SimpleIoc.Default.GetInstance<IListService>();
                return;
            }
            _listService = SimpleIoc.Default.GetInstance<IListService>();
        }
        ~DetectDeviceViewModel()
        {
            SelectedDevice = null;
        }
        public IListService ListService
        {
            get
            {
                // Each time the list is read, a selected device that is no longer listed is
                // cleared and an empty name is broadcast, so listening tabs drop their connection.
                if (SelectedDevice != null && _listService.AvailableDevices.FirstOrDefault(n => n.Name == SelectedDevice.Name) == null)
                {
                    SelectedDevice = null;
                    Messenger.Default.Send("");
                }
                return _listService;
            }
        }

        public ICommand GoToDeviceCommand
        {
            get
            {
                return new RelayCommand<IAvailableDevice>(DoGoToDevice);
            }
        }

        private void DoGoToDevice(IAvailableDevice device)
        {
            // A device with no name yet is refused with a message to try again, and the selection
            // stays as it was.
            if (device.Name != null)
            {
                SelectedDevice = device;
                Messenger.Default.Send(device.Name);
            }
            else
                MessageBox.Show("Ihr Messgerät ist noch nicht bereit.\nBitte probieren Sie es nochmal.");
        }

        public ICommand RefreshListCommand
        {
            get
            {
                return new RelayCommand(DoRefreshList);
            }
        }
        private void DoRefreshList()
        {
            _listService.RefreshList();
        }
        #endregion
    }
}
