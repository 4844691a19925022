using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using Hid.Core.Commands;
using Hid.Core.Types;
using LorveLia.Core.Interface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Hid.Core.Helpers;
using Hid.Core.Interfaces;
using Hid.Core.Messages;
using LorveLia.Core.Model;

namespace LorveLia.Core.ViewModel
{
    /// <summary>
    ///     CustomerView - Child connected to Tab
    /// </summary>
    public class CustomerViewModel : BaseViewModelChild, IDeviceChildViewModel
    {
        /// <summary>
        /// Label shown as this tab's UnitName.
        /// </summary>
        private const string _unit = "PC >> Instrument";
        #region "Variables"
        private string _transmissionId;
        private int _totalCustomers;
        private int _freeCustomers;
        private DeviceTypes _deviceType;
        /// <summary>
        /// Counts fireplaces still to send, not customers; each fireplace is written as its own
        /// customer record.
        /// </summary>
        private int _toWrite;
        private IEnumerator<ICustomerModel> _enumCustomer;
        private ObservableCollection<ICustomerModel> _customerModel;
        private bool _deleteMeasurements;
        private bool _deleteCustomers;
        private bool _isSaved;
        private bool _errorOccured;

        private RelayCommand _writeCustomerCommand, _closeCommand;
        #endregion
        #region "Getter Setter"
        /// <summary>
        ///     Variable used to keep track, how many things are still left to write
        /// </summary>
        public int ToWrite
        {
            get { return _toWrite; }
            private set { Set(() => ToWrite, ref _toWrite, value); }
        }

        /// <summary>
        ///     Customersmodel Object that has all customders with all fireplaces
        /// </summary>
        public ObservableCollection<ICustomerModel> CustomerModel
        {
            get
            {
                return _customerModel;
            }
            set
            {
                Set(() => CustomerModel, ref _customerModel, value);
            }
        }

        /// <summary>
        ///     Variable is sure or not
        /// </summary>
        public bool DeleteMeasurements
        {
            get
            {
                return _deleteMeasurements;
            }
            set
            {
                Set(() => DeleteMeasurements, ref _deleteMeasurements, value);
            }
        }

        /// <summary>
        ///     Variable is sure or not
        /// </summary>
        public bool DeleteCustomers
        {
            get
            {
                return _deleteCustomers;
            }
            set
            {
                Set(() => DeleteCustomers, ref _deleteCustomers, value);
            }
        }

        /// <summary>
        ///     Is the Result.xml saved
        /// </summary>
        public bool IsSaved
        {
            get { return _isSaved; }
            set { Set(() => IsSaved, ref _isSaved, value); }
        }

        public bool ErrorOccured
        {
            get { return _errorOccured; }
            private set
            {
                // Set returns true only on change; a fresh error marks the result file as unsaved.
                if (Set(() => ErrorOccured, ref _errorOccured, value) && _errorOccured)
                    IsSaved = false;
            }
        }
        #endregion


        #region "Methodes"
        /// <summary>
        ///     Konstruktor von <see cref="CustomerViewModel" />
        /// </summary>
        public CustomerViewModel()
        {
            UnitName = _unit;
            // Runs before the flags below, so IsSelected is already decided when MainViewModel
            // picks the default tab.
            GetInformation();
            IsSaved = false;
            ErrorOccured = false;
        }

        private void GetInformation()
        {
            IXmlDecoderService decoder = SimpleIoc.Default.GetInstance<IXmlDecoderService>();

            // Parse commandline
            string[] args = Environment.GetCommandLineArgs();

            // Check for enough arguments to hold one customer
            if (args.Length > 2)
            {
                // Read and decode document
                decoder.Decode(args[1], args[2]);
                // Check for valid xml format
                if (decoder.PcToInstrument != null)
                {
                    // Get the transmissionId
                    _transmissionId = decoder.PcToInstrument.TransmissionId;
                    // Control comes straight from the decoded document and is dereferenced without
                    // a null check.
                    GetControls(decoder.PcToInstrument.Control);
                    AddCustomers(decoder.PcToInstrument.Customer);
                    IsSelected = true;
                }
            }
        }
        /// <summary>
        ///     Add all customers with its fireplaces
        /// </summary>
        /// <param name="customers"></param>
        private void AddCustomers(CustomerType[] customers)
        {
            // Example: two customers with 3 and 2 fireplaces give ToWrite = 5.
            ToWrite = 0;
            var customerModels = new ObservableCollection<ICustomerModel>();
            // Throws if the document has no customer array.
            foreach (CustomerType customer in customers)
            {
                customerModels.Add(new CustomerModel(customer));
                ToWrite += customer.Fireplace.Count;
            }
            CustomerModel = customerModels;
            _enumCustomer = CustomerModel.GetEnumerator();
            // Positions on the first customer; with an empty list Current stays null and the first
            // write goes to the finish branch.
            _enumCustomer.MoveNext();
        }

        private void GetControls(ControlType control)
        {
            if (control.DeleteMeasurementsSpecified)
                DeleteMeasurements = control.DeleteMeasurements;
            if (control.DeleteCustomersSpecified)
                DeleteCustomers = control.DeleteCustomers;
        }

        private void DelCustomers()
        {
            // The next write pass, started by the reply, finds every slot free.
            _freeCustomers = _totalCustomers;
            CommandPending = true;
            var delCust = new DelCustomerCommand();
            SendCommand(delCust);
            // Cleared right away so the next write pass does not delete again.
            DeleteCustomers = false;
        }

        private void DelMeasurements()
        {
            CommandPending = true;
            var delMeas = new DelMeasurmentsCommand();
            SendCommand(delMeas);
            DeleteMeasurements = false;
        }

        private void SendCustomer()
        {
            WriteCustomer customer;
            // For this device type, IDs over 15 characters are replaced by Id; other types always
            // send MRU_ANLAGE_ID.
            if (_deviceType == DeviceTypes.ZRF31)
            {
                if (_enumCustomer.Current.MRU_ANLAGE_ID.Length > 15)
                {
                    customer = new WriteCustomer(_enumCustomer.Current.Id);
                }
                else
                {
                    customer = new WriteCustomer(_enumCustomer.Current.MRU_ANLAGE_ID);
                }
            }
            else
            {
                customer = new WriteCustomer(_enumCustomer.Current.MRU_ANLAGE_ID);
            }
            customer.Freetext1 = _enumCustomer.Current.MRU_ANLAGE_NAME;
            customer.Freetext2 = _enumCustomer.Current.MRU_ANLAGE_STREET;
            customer.Freetext3 = _enumCustomer.Current.MRU_ANLAGE_CITY;
            var setCustomer = new SetCustomerCommand(customer);
            SendCommand(setCustomer);
        }

        /// <summary>
        ///     Create and write the xml file the result will be put into
        /// </summary>
        private void WriteResultXml()
        {
            // Reset first so a failure left from an earlier attempt does not stick.
            ErrorOccured = false;

            // Create encoder service
            IXmlEncoderService encoder = SimpleIoc.Default.GetInstance<IXmlEncoderService>();

            // Parse commandline
            string[] args = Environment.GetCommandLineArgs();
            string resultFile;
            // Optional third argument names the result file; it defaults to Result.xml.
            if (args.Length > 3)
                resultFile = args[3];
            else
                resultFile = "Result.xml";

            // Check if file to write has xml-extension
            if (!resultFile.ToLower().EndsWith(".xml"))
                resultFile = resultFile + ".xml";

            // Create result document
            TransmissionResultType result = new TransmissionResultType
            {
                TransmissionId = _transmissionId,
                TransmissionState = _success
                    ? TransmissionStateType.STATE_OK
                    : TransmissionStateType.STATE_ERROR,
                Version = VersionType.Item100
            };
            encoder.Result = result;

            // Encode document
            encoder.Encode(args[1], resultFile);
            IsSaved = encoder.Success;
            ErrorOccured = !encoder.Success;
        }

        /// <summary>
        ///     WriteCustomerCommand RelayCommand
        /// </summary>
        public RelayCommand WriteCustomerCommand
        {
            get
            {
                // Created once and cached so RaiseCanExecuteChanged reaches the same instance the
                // UI is bound to.
                _writeCustomerCommand = _writeCustomerCommand ?? new RelayCommand(WriteCustomerExecuted, writeCanExecute);
                return _writeCustomerCommand;
            }
        }
        /// <summary>
        ///     Checks if the WriteCustomerCommand can be executed
        /// </summary>
        /// <returns></returns>
        public bool writeCanExecute()
        {
            if (ConnectedDevice != null)
            {
                // While a reply is pending, that reply drives the next write.
                if (ConnectedDevice.IsConnected && ToWrite > 0 && !CommandPending)
                    return true;
                return false;
            }
            return false;
        }
        /// <summary>
        ///     Method that runs, if the WriteCustomerButton was pressed
        /// </summary>
        private void WriteCustomerExecuted()
        {
            // With deletion requested, all slots will be free, so the total capacity is checked
            // instead of free slots.
            if (DeleteCustomers)
            {
                if (ToWrite > _totalCustomers)
                {
                    MessageBox.Show("Messgerät hat nicht genügend Speicher!", "Gerätespeicher",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                else
                {
                    // Delete customers if necessary
                    DelCustomers();
                    DeleteMeasurements = false;
                    DeleteCustomers = false;
                    return;
                }
            }
            else
            {
                // Example: 10 total and 7 used give 3 free, so ToWrite = 4 is refused.
                if (ToWrite > _freeCustomers)
                {
                    MessageBox.Show("Messgerät hat nicht genügend Speicher!", "Gerätespeicher",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // The measurements are deleted before the first customer is written; the reply
                // starts the next pass.
                if (DeleteMeasurements)
                {
                    DelMeasurements();
                    return;
                }
            }
            if (_enumCustomer.Current != null)
            {
                if (_enumCustomer.Current.CurrentFireplace != null)
                {
                    // Decremented before sending; the write is not retried if the command later
                    // fails.
                    ToWrite--;

                    // Set pending
                    CommandPending = true;

                    // Send customer
                    SendCustomer();

                    // Move to next fireplace
                    _enumCustomer.Current.MoveNextFireplace();

                    // If we are at the end of the array, move to next customer
                    if (_enumCustomer.Current.CurrentFireplace == null)
                    {
                        // At the end of the list Current turns null, and the next reply takes the
                        // finish branch.
                        _enumCustomer.MoveNext();
                    }
                }
            }
            else
            {
                // Set pending
                CommandPending = false;

                // Succeeded sending data to device, unless a command failed on the way
                _success = !ErrorOccured;

                // Write results to xml
                WriteResultXml();
                
                // Clear customer model
                CustomerModel = null;
                DeleteMeasurements = false;
                DeleteCustomers = false;
            }

            // Can-execute depends on ToWrite and the connection, so refresh it on the UI thread.
            Invoke(() => WriteCustomerCommand.RaiseCanExecuteChanged());
        }
        #region Close Command
        /// <summary>
        ///     CloseCommand RelayCommand
        /// </summary>
        public RelayCommand CloseCommand
        {
            get
            {
                _closeCommand = _closeCommand ?? new RelayCommand(CloseExecuted, closeCanExecute);
                return _closeCommand;
            }
        }

        public bool closeCanExecute()
        {
            if (ConnectedDevice != null)
            {
                // Closing is blocked while a command awaits its reply.
                if (ConnectedDevice.IsConnected && !CommandPending)
                    return true;
                return false;
            }
            return false;
        }
        #endregion

        private void CloseExecuted()
        {
            Application.Current.MainWindow.Close();
        }
        #endregion
        #region "Parents"
        public void OnDeviceConnected()
        {
        }

        /// <summary>
        /// Only the selected tab writes a result; an unsaved run reports STATE_ERROR unless
        /// _success was set.
        /// </summary>
        public override void Shutdown()
        {
            if (IsSelected)
            {
                if(!IsSaved)
                    WriteResultXml();
                base.Shutdown();
            }
        }

        protected override void OnCommandError(Exception exception)
        {
            // The write loop stops here; closing is allowed again and the result reports the error.
            CommandPending = false;
            ErrorOccured = true;
        }

        /// <summary>
        /// Replies drive a state machine: info, then memory query; all other replies, such as a set
        /// or delete confirmation, continue the write loop.
        /// </summary>
        protected override void OnCommandSuccess(IDeviceMessage message)
        {
            // Command pipeline ended
            CommandPending = false;
            if (message is InfoMessage)
            {
                // Get Device type and deviceinfo
                DeviceInfo info = (message as InfoMessage).DeviceInfo;
                // Device type decides how SendCustomer picks the customer ID.
                _deviceType = (DeviceTypes)info.UnitType;

                // Read out memory
                var getMemory = new GetMemoryInfoCommand();
                SendCommand(getMemory);
                return;
            }
            if (message is MemoryInfoMessage)
            {
                MemoryInfo memory = (message as MemoryInfoMessage).MemoryInfo;
                _totalCustomers = memory.TotalCustomers;
                // Free slots = capacity minus stored customers, e.g. 100 - 40 = 60.
                _freeCustomers = _totalCustomers - memory.Customers;
                return;
            }
            if (message is CustomerPart1Message)
            {
                // Requests part 2 for the index just returned in part 1.
                var getCustomerData = new GetCustomerPart2Command((ushort)(message as CustomerPart1Message).Index);
                SendCommand(getCustomerData);
                return;
            }
            if (message is CustomerMessage)
            {
                // Index 1 is passed as a short, unlike the ushort used for part 2.
                var getCustomer = new GetCustomerPart1Command(1);
                SendCommand(getCustomer);
                return;
            }
            WriteCustomerExecuted();
        }

        public override void OnConnectionSuccess(IConnectedDevice device)
        {
            base.OnConnectionSuccess(device);
            // A device is now set, so the write button may become enabled.
            Invoke(() => WriteCustomerCommand.RaiseCanExecuteChanged());
            // Get device type
            var deviceInfo = new GetInfoCommand();
            SendCommand(deviceInfo);
        }
        #endregion
    }
}
