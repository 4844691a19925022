/*
 * An open device connection. SendAndReceive runs a command and passes the resulting message or an
 * exception to callbacks.
 */
using System;

namespace Hid.Core.Interfaces
{
    public interface IConnectedDevice : IBaseDevice, IDisposable
    {
        bool IsConnected { get; }
        string SerialNumber { get; }
        void SendAndReceive(IDeviceCommand command, Action<IDeviceMessage> onSuccess, Action<Exception> onError);
        void Disconnect();

        event EventHandler Disconnected;
    }
}
