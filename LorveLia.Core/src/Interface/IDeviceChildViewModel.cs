namespace LorveLia.Core.Interface
{
    /// <summary>
    /// A tab's view model, told when its device has connected.
    /// </summary>
    public interface IDeviceChildViewModel
    {
        void OnDeviceConnected();
    }
}
