using System;

namespace LorveLia.Core.Model
{
    /// <summary>
    /// The design-time data service of the MVVM Light template.
    /// </summary>
    public interface IDataService
    {
        void GetData(Action<DataItem, Exception> callback);
    }
}
