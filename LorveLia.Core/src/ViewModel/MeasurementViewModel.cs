/*
 * Reads stored measurements from a connected instrument or from an SD card and exports them to
 * disk. Connecting starts a chain of commands, and each reply handled in OnCommandSuccess sends
 * the next one: memory info, an optional MIN query, then a part 1 and part 2 request for each
 * measurement until ToReceive reaches zero. At that point the collected InstrumentToPc is
 * published and _success is set. The data field holds the chain's shared state and is cleared when
 * the chain ends. ToReceive, InstrumentToPc and the three flags decide which commands are enabled,
 * so their setters refresh those commands' CanExecute. Shutdown offers to save before the base
 * shutdown runs.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using Hid.Core.Commands;
using Hid.Core.Exceptions;
using Hid.Core.Helpers;
using Hid.Core.Interfaces;
using Hid.Core.Messages;
using Hid.Core.Types;
using System;
using System.Windows;
using LorveLia.Core.Interface;
using LorveLia.Core.Service;

namespace LorveLia.Core.ViewModel
{
    public class MeasurementViewModel : BaseViewModelChild, IDeviceChildViewModel
    {
        private const string _unit = "Instrument >> PC";
        /// <summary>
        /// Number of measurements still to fetch in the current read; OnCommandSuccess counts it
        /// down, and export stays disabled until it is zero.
        /// </summary>
        private int _toReceive;
        /// <summary>
        /// Data service for the read in progress. It is set when a memory read starts and cleared
        /// once the last measurement is stored. While it is null, replies for memory info, MIN and
        /// measurements are ignored.
        /// </summary>
        private IDataService data;
        private InstrumentToPcType _instrumentToPc;
        private bool _isNoMeasAvailable;
        private bool _isSaved;
        private bool _errorOccured;

        private RelayCommand _getMemoryInfoCommand;
        private RelayCommand _getReadSDCardCommand;
        private RelayCommand _getExportCommand;
        private RelayCommand _deleteCustomerCommand;
        private RelayCommand _deleteMeasurementsCommand;
        private RelayCommand _getSelectCheckBoxCommand;
        private RelayCommand _disconnectDeviceCommand;
        private RelayCommand _closeCommand;

        public int ToReceive
        {
            get { return _toReceive; }
            private set { Set(ref _toReceive, value); }
        }

        public InstrumentToPcType InstrumentToPc
        {
            get { return _instrumentToPc; }
            set
            {
                // Set runs first so the CanExecute checks below see the new value. A null
                // assignment also disables both delete commands.
                Set(ref _instrumentToPc, value);
                GetExportCommand?.RaiseCanExecuteChanged();
                GetMemoryInfoCommand?.RaiseCanExecuteChanged();
                DeleteMeasurementsCommand?.RaiseCanExecuteChanged();
                DeleteCustomerCommand?.RaiseCanExecuteChanged();
            }
        }
        
        public bool IsNoMeasAvailable
        {
            get { return _isNoMeasAvailable; }
            set
            {
                if (Set(ref _isNoMeasAvailable, value))
                {
                    // A read that finds nothing leaves nothing saved, so IsSaved is cleared along
                    // with it.
                    if (_isNoMeasAvailable)
                    {
                        IsSaved = false;
                    }
                    GetExportCommand?.RaiseCanExecuteChanged();
                    GetMemoryInfoCommand?.RaiseCanExecuteChanged();
                    DeleteMeasurementsCommand?.RaiseCanExecuteChanged();
                    DeleteCustomerCommand?.RaiseCanExecuteChanged();
                }
            }
        }

        public bool IsSaved
        {
            get { return _isSaved; }
            private set
            {
                if (Set(ref _isSaved, value))
                {
                    GetExportCommand?.RaiseCanExecuteChanged();
                    GetMemoryInfoCommand?.RaiseCanExecuteChanged();
                    DeleteMeasurementsCommand?.RaiseCanExecuteChanged();
                    DeleteCustomerCommand?.RaiseCanExecuteChanged();
                }
            }
        }

        public bool ErrorOccured
        {
            get { return _errorOccured; }
            private set
            {
                if (Set(ref _errorOccured, value))
                {
                    if (_errorOccured)
                    {
                        IsSaved = false;
                    }
                    GetExportCommand?.RaiseCanExecuteChanged();
                    GetMemoryInfoCommand?.RaiseCanExecuteChanged();
                    DeleteMeasurementsCommand?.RaiseCanExecuteChanged();
                    DeleteCustomerCommand?.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// True means dialog about save will appear
        /// </summary>
        bool _showDialog = true;

        /// <summary>
        /// The order of steps matters. GetInformation may set IsSelected from the command line, and
        /// IsNoMeasAvailable changes from false to true, which raises CanExecute so export starts
        /// disabled.
        /// </summary>
        public MeasurementViewModel() : base()
        {
            UnitName = _unit;
            GetInformation();
            CommandPending = false;
            IsNoMeasAvailable = true;
        }

        private void GetInformation()
        {
            IXmlDecoderService decoder = SimpleIoc.Default.GetInstance<IXmlDecoderService>();
            // Element 0 is the executable path, so both the type and the file arguments must be
            // present. With fewer arguments IsSelected stays unchanged.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 2)
            {
                decoder.Decode(args[1], args[2]);
                if (decoder.TransmissionInfo != null)
                {
                    IsSelected = true;
                }
            }
        }
        
        public RelayCommand GetMemoryInfoCommand
        {
            // Each command is created on first access and then reused, so the
            // RaiseCanExecuteChanged calls in the setters always find an instance.
            get { return _getMemoryInfoCommand = _getMemoryInfoCommand ?? new RelayCommand(GetMemoryInfoExecuted, MemoryInfoCanExecute, false); }
        }

        private bool MemoryInfoCanExecute()
        {
            return ConnectedDevice != null && ConnectedDevice.IsConnected;
        }

        private void GetMemoryInfoExecuted()
        {
            if (ConnectedDevice != null)
            {
                // A confirmation is asked only when customer data is already loaded. Answering No
                // cancels the read before anything is sent.
                if (InstrumentToPc?.Customer != null)
                {
                    if (MessageBox.Show("ACHTUNG! Sollen alte Messungen überschrieben werden?", "Messungen überschreiben", MessageBoxButton.YesNo) == MessageBoxResult.No)
                        return;
                }
                CommandPending = true;
                data = SimpleIoc.Default.GetInstance<IDataService>();
                // The save and error flags are cleared at the start of a read, so a fresh read can
                // be exported again.
                IsSaved = false;
                ErrorOccured = false;
                var memcom = new GetMemoryInfoCommand();
                // The reply arrives in OnCommandSuccess as a MemoryInfoMessage, which continues
                // the chain.
                SendCommand(memcom);
            }
        }
        
        public RelayCommand GetReadSDCardCommand
        {
            get { return _getReadSDCardCommand = _getReadSDCardCommand ?? new RelayCommand(GetReadSDCardExecuted, ReadSdCardCanExecute, false); }
        }

        private bool ReadSdCardCanExecute()
        {
            // The SD card can be read only while no device is connected. This is the opposite of
            // MemoryInfoCanExecute.
            return ConnectedDevice == null || !ConnectedDevice.IsConnected;
        }

        private void GetReadSDCardExecuted()
        {
            var sdData = new DataSDService();
            InstrumentToPc = sdData.GetInstumentToPCTypeFromSdCard();
            // The card contents are complete at once. With ToReceive at 0, IsNoMeasAvailable false
            // and IsSaved false, ExportCanExecute becomes true.
            ToReceive = 0;
            IsNoMeasAvailable = false;
            IsSaved = false;
            if (InstrumentToPc != null)
            {
                // _success is set only when the card produced data. It later selects the normal or
                // the error output in WriteToXmlExecuted.
                _success = true;
            }
        }

        public RelayCommand GetExportCommand
        {
            get { return _getExportCommand = _getExportCommand ?? new RelayCommand(WriteToXmlExecuted, ExportCanExecute, false); }
        }

        private bool ExportCanExecute()
        {
            // Example: after a device read of 3 measurements, ToReceive goes 3, 2, 1, 0, and
            // export is enabled only at 0 and only while nothing has been saved yet.
            return ToReceive == 0 && !IsNoMeasAvailable && !IsSaved;
        }

        private void WriteToXmlExecuted()
        {
            if (!IsSaved)
            {
                ErrorOccured = false;
                var writeToDisk = new WriteToDiskService();
                // The returned flag decides whether anything is written. _showDialog is passed
                // along, and Shutdown clears it to save without the dialog.
                var writeFile = writeToDisk.Decode(InstrumentToPc, _showDialog);
                // With _success set the regular output is built; otherwise the error output is
                // built from the same decoded data.
                if (_success)
                {
                    writeToDisk.CreateOutput();
                }
                else
                {
                    writeToDisk.CreateErrorOutput();
                }
                if (writeFile)
                {
                    writeToDisk.WritetoDisk();
                    // IsSaved and ErrorOccured are set as opposites. A failed save also forces
                    // IsSaved to false through the ErrorOccured setter.
                    IsSaved = writeToDisk.SaveSuccess;
                    ErrorOccured = !writeToDisk.SaveSuccess;
                }
            }
        }
        
        public RelayCommand DeleteCustomerCommand
        {
            get { return _deleteCustomerCommand = _deleteCustomerCommand ?? new RelayCommand(DeleteCustomer, DeleteCustomerCanExecute, false); }
        }

        private bool DeleteCustomerCanExecute()
        {
            // Convert.ToInt32 turns a null count into 0. A non-numeric count string would throw
            // here.
            var cust = InstrumentToPc != null ? Convert.ToInt32(InstrumentToPc.Instrument?.NumCustomers) : 0;
            if (ConnectedDevice != null & cust > 0)
            {
                // Customers can be deleted on every device type except ZFG.
                return InstrumentToPc?.Instrument?.Type != DeviceTypes.ZFG.ToString();
            }
            return false;
        }

        private void DeleteCustomer()
        {
            CommandPending = true;
            var delCustomerCom = new DelCustomerCommand();
            SendCommand(delCustomerCom);
            // The counts are reset locally right after sending, not in OnCommandSuccess.
            // RaisePropertyChanged is needed because changing nested values does not go through
            // the InstrumentToPc setter.
            InstrumentToPc.Instrument.NumMeasurements = "0";
            InstrumentToPc.Instrument.NumCustomers = "0";
            RaisePropertyChanged("InstrumentToPc");
        }

        public RelayCommand DeleteMeasurementsCommand
        {
            get { return _deleteMeasurementsCommand = _deleteMeasurementsCommand ?? new RelayCommand(DeleteMeasurements, DeleteMeasurementsCanExecute, false); }
        }

        private bool DeleteMeasurementsCanExecute()
        {
            // Uses the same string-to-number conversion as DeleteCustomerCanExecute. A count of
            // "0" or a null count disables the command.
            var num = InstrumentToPc != null ? Convert.ToInt32(InstrumentToPc?.Instrument?.NumMeasurements) : 0;
            return ConnectedDevice != null && num > 0;
        }

        private void DeleteMeasurements()
        {
            CommandPending = true;
            var commandDelComplete = new DelMeasurmentsCommand();
            SendCommand(commandDelComplete);
            // Only the measurement count is reset; the customer count stays as it was.
            InstrumentToPc.Instrument.NumMeasurements = "0";
            RaisePropertyChanged("InstrumentToPc");
        }

        public RelayCommand GetSelectCheckBoxCommand
        {
            get { return _getSelectCheckBoxCommand = _getSelectCheckBoxCommand ?? new RelayCommand(SelectCheckBoxExecuted, SelectCheckBoxCanExecute, false); }
        }

        public bool SelectCheckBoxCanExecute()
        {
            // The customer list is filled only once the last measurement has arrived.
            if (ConnectedDevice != null && InstrumentToPc?.Customer != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Selects every item of every fireplace of every customer; the CanExecute check holds it
        /// back while the customer list is null.
        /// </summary>
        private void SelectCheckBoxExecuted()
        {
            var instrumentToPc = InstrumentToPc;
            foreach (var customer in instrumentToPc.Customer)
            {
                foreach (var fireplace in customer.Fireplace)
                {
                    foreach (OilGasMeasType measurement in fireplace.Items)
                    {
                        if (!measurement.IsSelected)
                        {
                            // Only unchecked items are flipped, so the result is that every item
                            // is checked rather than every item toggled.
                            measurement.IsSelected = !measurement.IsSelected;
                        }
                    }
                }
            }
            // OilGasMeasType does not notify, and the same instance is no change for Set: clearing
            // it first makes the TreeView build its items again with the new check marks.
            InstrumentToPc = null;
            InstrumentToPc = instrumentToPc;
        }
        
        /// <summary>
        /// This is called from the memory-info and MIN replies. GetMeasurePart1Command(0) requests
        /// the first measurement, and later requests use 1. With no measurements the chain stops
        /// here and export stays disabled.
        /// </summary>
        private void GetMeasurementExecuted()
        {
            if (ToReceive > 0)
            {
                CommandPending = true;
                IsNoMeasAvailable = false;
                var commandMeasure = new GetMeasurePart1Command(0);
                SendCommand(commandMeasure);
            }
            else
            {
                IsNoMeasAvailable = true;
            }
        }

        public RelayCommand DisconnectDeviceCommand
        {
            get { return _disconnectDeviceCommand = _disconnectDeviceCommand ?? new RelayCommand(DisconnectDeviceExecuted, DisconnectDeviceCanExecute, false); }
        }

        public bool DisconnectDeviceCanExecute()
        {
            if (ConnectedDevice != null)
            {
                return ConnectedDevice.IsConnected;
            }
            return false;
        }
        

        private void DisconnectDeviceExecuted()
        {
            // The device name and flags are cleared before the device itself, and InstrumentToPc
            // is cleared last so the delete commands re-evaluate against no data.
            DeviceName = null;
            IsNoMeasAvailable = true;
            ClearConnectedDevice();
            InstrumentToPc = null;
            RaisePropertyChanged("ConnectedDevice");
        }

        public void OnDeviceConnected()
        {
        }


        public RelayCommand CloseCommand
        {
            // Closing has no CanExecute check, so it is always enabled.
            get { return _closeCommand = _closeCommand ?? new RelayCommand(CloseExecuted, false); }
        }

        private static void CloseExecuted()
        {
            Application.Current.MainWindow.Close();
        }

        public override void Shutdown()
        {
            // Nothing happens unless IsSelected is true, which GetInformation sets from the
            // command-line arguments.
            if (IsSelected)
            {
                // The user is asked only when there is unsaved data that was read successfully.
                if (!IsSaved && _success)
                {
                    var result = MessageBox.Show("Wollen Sie die Messungen speichern?", "Speichern", MessageBoxButton.YesNoCancel);
                    switch (result)
                    {
                        case MessageBoxResult.Yes:
                            WriteToXmlExecuted();
                            break;
                        case MessageBoxResult.No:
                            // Declining clears _success and the dialog flag, so WriteToXmlExecuted
                            // builds the error output and writes it without a dialog.
                            _success = false;
                            _showDialog = false;
                            WriteToXmlExecuted();
                            break;
                        case MessageBoxResult.Cancel:
                            // Cancel returns before base.Shutdown, so the shutdown is aborted.
                            return;
                    }
                }
                else
                {
                    // Already saved or never read successfully: WriteToXmlExecuted returns at once
                    // if IsSaved is true; otherwise it writes the error output without a dialog.
                    _showDialog = false;
                    WriteToXmlExecuted();
                }
                base.Shutdown();
            }
        }

        public override void GetDeviceName(string name)
        {
            base.GetDeviceName(name);
            // The base call may leave no connected device. In that case all read state is reset
            // inside Invoke, and the commands re-evaluate.
            if (ConnectedDevice == null)
            {
                Invoke(() =>
                {
                    IsSaved = false;
                    IsNoMeasAvailable = true;
                    InstrumentToPc = null;
                    GetMemoryInfoCommand?.RaiseCanExecuteChanged();
                    GetExportCommand?.RaiseCanExecuteChanged();
                    DeleteMeasurementsCommand?.RaiseCanExecuteChanged();
                    DeleteCustomerCommand?.RaiseCanExecuteChanged();
                });
            }
        }


        protected override void OnCommandError(Exception exception)
        {
            // A failed command ends the chain; the screen is released so it can be read again.
            CommandPending = false;
        }

        protected override void OnCommandSuccess(IDeviceMessage message)
        {
            // The pending flag is cleared for every reply. Any branch that sends a follow-up
            // command sets it again just before sending.
            CommandPending = false;
            if (message is MemoryInfoMessage)
            {
                var msg = message as MemoryInfoMessage;
                var meminfo = msg.MemoryInfo;
                if (data != null)
                {
                    // The view is cleared before the data service rebuilds the instrument data
                    // from the memory info.
                    InstrumentToPc = null;
                    data.GetMemoryInfo(meminfo, ConnectedDevice.SerialNumber);
                    // The measurement count from the instrument becomes the countdown for the
                    // chain.
                    ToReceive = meminfo.Measurements;
                    InstrumentToPc = data.InstrumentToPc;
                    // Device types without a MIN command go straight to fetching measurements; all
                    // others query the MIN first.
                    if (DeviceType.HasNoMINCommand(InstrumentToPc.Instrument.Type))
                    {
                        GetMeasurementExecuted();
                    }
                    else
                    {
                        CommandPending = true;
                        var commandMIN = new GetMINCommand();
                        SendCommand(commandMIN);
                    }
                }
            }
            else if (message is MINMessage)
            {
                var msg = message as MINMessage;
                if (data != null)
                {
                    // An invalid MIN is skipped, but the measurements are still fetched.
                    if (msg.IsValid)
                    {
                        data.GetTestInfo(msg.MIN);
                        InstrumentToPc = data.InstrumentToPc;
                    }
                    GetMeasurementExecuted();
                }
            }
            else if (message is MeasurePart1Message)
            {
                // Each measurement takes two requests. Part 1 is followed immediately by part 2,
                // and the measurement itself is handled when an OnlineViewMessage arrives.
                CommandPending = true;
                var commandMeasure = new GetMeasurePart2Command();
                SendCommand(commandMeasure);
            }
            else if (message is OnlineViewMessage)
            {
                var msg = message as OnlineViewMessage;
                if (data != null)
                {
                    data.AddMeasurement(msg);
                    // Example: with ToReceive at 3, this runs three times, sending
                    // GetMeasurePart1Command(1) after the first and second measurements and
                    // completing the data after the third.
                    ToReceive--;
                    if (ToReceive > 0)
                    {
                        CommandPending = true;
                        var commandMeasure = new GetMeasurePart1Command(1);
                        SendCommand(commandMeasure);
                    }
                    else
                    {
                        data.CompleteData();
                        Invoke(() =>
                        {
                            // Clearing the backing field directly makes the setter below see a
                            // change even if the service returns the same instance, without
                            // sending an extra null notification.
                            _instrumentToPc = null;
                            InstrumentToPc = data.InstrumentToPc;
                            // Clearing data ends the chain, so late replies are ignored. _success
                            // then enables the regular output on export.
                            data = null;
                            _success = true;
                        });
                    }
                }
            }
        }

        public override void OnConnectionSuccess(IConnectedDevice device)
        {
            base.OnConnectionSuccess(device);
            Invoke(() =>
            {
                // A memory read starts automatically as soon as a device connects.
                GetMemoryInfoCommand.Execute(this);
                RaisePropertyChanged("ConnectedDevice");
            });
        }

        public override void OnConnectionError(Exception exception)
        {
            base.OnConnectionError(exception);
            Invoke(() =>
            {
                // After a failed connection, the memory and export commands re-evaluate against
                // the connection state.
                GetMemoryInfoCommand?.RaiseCanExecuteChanged();
                GetExportCommand?.RaiseCanExecuteChanged();
            });
        }

    }
}
