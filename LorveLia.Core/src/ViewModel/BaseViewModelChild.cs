/*
 * Base class for device tabs: it connects to a device by name, holds the connected device and
 * sends commands to it. A string on the default messenger reaches GetDeviceName, which only acts
 * when IsSelected is true; DoConnect then looks the name up in IListService and passes
 * OnConnectionSuccess and OnConnectionError as callbacks. On success the device is stored and
 * watched for its Disconnected event. Commands go out through SendCommand, and replies come back
 * to the overridable OnCommandSuccess and OnCommandError. Any bool message calls Shutdown, which
 * blocks later connects and releases the device, and lock(this) guards changes to ConnectedDevice.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Hid.Core.Commands;
using Hid.Core.Helpers;
using Hid.Core.Interfaces;
using Hid.Core.Types;
using LorveLia.Core.Interface;

namespace LorveLia.Core.ViewModel
{
    public class BaseViewModelChild : ViewModelBase
    {
        private string _deviceName;
        private bool _isConnecting;
        /// <summary>
        /// Set to true by derived classes before they send a command, and cleared when the reply
        /// arrives.
        /// </summary>
        private bool _commandPending;
        /// <summary>
        /// Set once by Shutdown and never reset, so this instance cannot connect again afterwards.
        /// </summary>
        private bool _shutdownCalled;

        protected bool _success;
        protected TransmissionResultType _transmissionResult;

        public BaseViewModelChild()
        {
            // Every string sent on the default messenger is treated as a device name, including
            // the empty string that DetectDeviceViewModel sends when its selection is dropped.
            Messenger.Default.Register<string>(this, name => { GetDeviceName(name); });
            // The value of the bool is ignored, so any bool message shuts the instance down.
            Messenger.Default.Register<bool>(this, b => { Shutdown(); });
        }
        ~BaseViewModelChild()
        {
            Shutdown();
        }

        public string UnitName { get; protected set; }
        public bool IsSelected { get; set; }
        public IConnectedDevice ConnectedDevice { get; private set; }
        public WriteCustomer WriteCustomer { get; private set; }

        public string DeviceName
        {
            get { return _deviceName; }
            set
            {
                Set(() => DeviceName, ref _deviceName, value);
            }
        }

        public bool IsConnecting
        {
            get { return _isConnecting; }
            set
            {
                Set(() => IsConnecting, ref _isConnecting, value);
            }
        }

        public bool CommandPending
        {
            get { return _commandPending; }
            set
            {
                Set(() => CommandPending, ref _commandPending, value);
            }
        }

        public virtual void GetDeviceName(string name)
        {
            if (IsSelected)
            {
                // An empty name still goes through DoConnect, which drops the current device and
                // then finds no match.
                DeviceName = name;
                DoConnect();
            }
        }

        public virtual void Shutdown()
        {
            // From now on a connect is refused, and one still under way drops its device.
            _shutdownCalled = true;
            ClearConnectedDevice();
        }

        protected void ClearConnectedDevice()
        {
            lock (this)
            {
                if (ConnectedDevice != null)
                {
                    // The handler is removed before Disconnect, so a Disconnected event raised by
                    // that call does not come back into this method.
                    ConnectedDevice.Disconnected -= ConnectedDeviceOnDisconnected;
                    ConnectedDevice.Disconnect();
                    ConnectedDevice.Dispose();
                    ConnectedDevice = null;
                }
            }
        }

        /// <summary>
        ///     Attempt to connect to Device
        /// </summary>
        private void DoConnect()
        {
            if (_shutdownCalled)
                return;

            // The check and the set happen under the lock, so two overlapping calls cannot both
            // start a connect.
            lock (this)
            {
                if (IsConnecting)
                    return;
                
                _isConnecting = true;
            }

            // The change is raised outside the lock, because the backing field was set directly
            // above.
            RaisePropertyChanged("IsConnecting");
            // Any earlier device is released before the new lookup, even when that lookup then
            // fails.
            ClearConnectedDevice();

            // The first available device whose Name equals the stored name is used; if none
            // matches, the connect ends with IsConnecting reset to false.
            var deviceObj = SimpleIoc.Default.GetInstance<IListService>().AvailableDevices.FirstOrDefault(s => s.Name == _deviceName);

            if (deviceObj == null)
            {
                IsConnecting = false;
                return;
            }
            // The connect finishes later through one of the two callbacks, and each callback
            // clears IsConnecting.
            deviceObj.Connect(OnConnectionSuccess, OnConnectionError);
        }

        /// <summary>
        ///     Method that runs if succeeded to connect
        /// </summary>
        /// <param name="device"></param>
        public virtual void OnConnectionSuccess(IConnectedDevice device)
        {
            lock (this)
            {
                // A connect that finishes after Shutdown is disconnected at once and never stored.
                if (_shutdownCalled)
                {
                    device.Disconnect();
                    return;
                }
                IsConnecting = false;
                ConnectedDevice = device;
                ConnectedDevice.Disconnected += ConnectedDeviceOnDisconnected;
            }
        }

        /// <summary>
        /// Runs when the device reports that it disconnected; it releases the device so that
        /// DoCheckConnection can reconnect later.
        /// </summary>
        private void ConnectedDeviceOnDisconnected(object sender, EventArgs eventArgs)
        {
            ClearConnectedDevice();
        }

        /// <summary>
        ///     Method that runs if failed to connect
        /// </summary>
        /// <param name="exception"></param>
        public virtual void OnConnectionError(Exception exception)
        {
            IsConnecting = false;
        }
        #region "Check Connection"
        /// <summary>
        ///     Command to check connection
        /// </summary>
        public ICommand CheckConnectionCommand
        {
            get
            {
                // A new RelayCommand is built on every read of this property.
                return new RelayCommand(DoCheckConnection);
            }
        }

        protected void DoCheckConnection()
        {
            // A reconnect is tried only when the instance is not shut down, no connect is in
            // progress and no device is held.
            if (!_shutdownCalled && !_isConnecting && ConnectedDevice == null)
            {
                //Check for Connection again
                DoConnect();
            }
        }
        #endregion
        #region "Sendcommand"
        /// <summary>
        ///     Send command to connected device
        /// </summary>
        /// <param name="command"></param>
        protected void SendCommand(IDeviceCommand command)
        {
            // The property is read once into a local, so a concurrent ClearConnectedDevice cannot
            // null it between the check and the call.
            IConnectedDevice device = ConnectedDevice;
            // With no device the command is dropped, so neither callback runs and CommandPending
            // is left as the caller set it.
            if (device == null)
                return;

            device.SendAndReceive(command, OnCommandSuccess, OnCommandError);
        }

        protected virtual void OnCommandError(Exception exception)
        {
            
        }

        /// <summary>
        /// Derived classes override this to chain the next command from the reply.
        /// </summary>
        protected virtual void OnCommandSuccess(IDeviceMessage message)
        {
            CommandPending = false;
        }
        #endregion

        #region "Invoke"
        /// <summary>
        ///     Method to invoke
        /// </summary>
        /// <param name="action"></param>
        public static void Invoke(Action action)
        {
            // Without a WPF Application the action runs directly on the calling thread.
            if (Application.Current != null)
            {
                var dispatcher = Application.Current.Dispatcher;
                // Off the UI thread, the action is marshalled to the dispatcher and the caller
                // blocks until it finishes; on the UI thread it runs inline.
                if (dispatcher != null && (!dispatcher.CheckAccess()))
                    dispatcher.Invoke(action);
                else
                    action.Invoke();
            }
            else
            {
                action.Invoke();
            }
        }
        #endregion
    }
}
