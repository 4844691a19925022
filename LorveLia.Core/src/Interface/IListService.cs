using System.Collections.Generic;
using Hid.Core.Interfaces;

namespace LorveLia.Core.Interface
{
    /// <summary>
    /// The instruments found, and the search for them.
    /// </summary>
    public interface IListService
    {
        IList<IAvailableDevice> AvailableDevices { get; }
        bool IsRefreshing { get; }
        void RefreshList();
    }
}
