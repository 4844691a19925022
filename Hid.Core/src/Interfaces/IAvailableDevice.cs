/*
 * A found but unconnected device. Connect reports the connected device or an exception through
 * callbacks.
 */
using System;

namespace Hid.Core.Interfaces
{
    public interface IAvailableDevice : IBaseDevice
    {
        void Connect(Action<IConnectedDevice> onSuccess, Action<Exception> onError);
    }
}
