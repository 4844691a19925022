/*
 * On construction, stores the running executable's path and a list of device types under a
 * per-user registry key, creating the key if it is missing.
 */
using System;
using Microsoft.Win32;
using LorveLia.Core.Interface;

namespace LorveLia.Core.Service
{
    public class RegistryService : IRegistryService
    {
        #region Field Defines
        readonly string _key = @"Software\FluegasAnalyzerInterface\SELROVIA GmbH\LorveLia";
        readonly string _filenameField = "Filename";
        readonly string _typesField = "Types";
        #endregion

        public RegistryService()
        {
            var args = Environment.GetCommandLineArgs();
            var executable = args[0];
            using (var key = Registry.CurrentUser.CreateSubKey(_key))
            {
                // Both values are rewritten only when the stored path differs from this
                // executable, so repeated starts from the same location leave the key unchanged.
                if(!key.GetValue(_filenameField, "").Equals(executable))
                {
                    key.SetValue(_filenameField, executable);
                    key.SetValue(_typesField, $"{Hid.Core.Helpers.DeviceTypes.SerialPort}, {Hid.Core.Helpers.DeviceTypes.MultiSerialPort}, {Hid.Core.Helpers.DeviceTypes.Bluetooth}, {Hid.Core.Helpers.DeviceTypes.Ivar}");
                }
            }
        }
    }
}
