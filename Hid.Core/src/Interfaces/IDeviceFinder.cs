/*
 * Searches for devices, passing the found list or an exception to callbacks.
 */
using System;
using System.Collections.Generic;

namespace Hid.Core.Interfaces
{
    public interface IDeviceFinder
    {
        void Find(Action<IList<IAvailableDevice>> onSuccess, Action<Exception> onError);
    }
}
