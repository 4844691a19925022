/*
 * Checks the services that the ViewModelLocator registers in SimpleIoc.Default: the registry
 * service must write the program entry, and the list service must finish its device search with an
 * empty list.
 */
using System;
using System.Threading;
using GalaSoft.MvvmLight.Ioc;
using LorveLia.Core.Interface;
using LorveLia.Core.ViewModel;
using Microsoft.Win32;
using Xunit;

namespace LorveLia.Tests
{
    /// <summary>
    /// The services as the ViewModelLocator registers them.
    /// </summary>
    public class LocatorTests : IDisposable
    {
        /// <summary>
        /// The key path is under HKEY_CURRENT_USER.
        /// </summary>
        private const string Key = @"Software\FluegasAnalyzerInterface\SELROVIA GmbH\LorveLia";

        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with a fresh
        /// registration, and Dispose clears it again.
        /// </summary>
        public LocatorTests()
        {
            new ViewModelLocator();
        }

        public void Dispose()
        {
            ViewModelLocator.Cleanup();
        }

        [Fact]
        public void RegistryService_WritesTheProgramAndItsConnectionTypes()
        {
            // Deleting the key first makes the values come from this run. Passing false means a
            // missing key raises no error.
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);

            // Resolving the service is what writes the key.
            SimpleIoc.Default.GetInstance<IRegistryService>();

            using (var key = Registry.CurrentUser.OpenSubKey(Key))
            {
                Assert.Equal(Environment.GetCommandLineArgs()[0], key.GetValue("Filename"));
                Assert.Equal("SerialPort, MultiSerialPort, Bluetooth, Ivar", key.GetValue("Types"));
            }
        }

        [Fact]
        public void ListService_IsFilledByTheRegisteredDeviceFinder()
        {
            var list = SimpleIoc.Default.GetInstance<IListService>();

            // The refresh runs in the background, so the test polls for up to 30 seconds until it
            // ends.
            Assert.True(SpinWait.SpinUntil(() => !list.IsRefreshing, TimeSpan.FromSeconds(30)));
            Assert.NotNull(list.AvailableDevices);
            Assert.Empty(list.AvailableDevices);
        }
    }
}
