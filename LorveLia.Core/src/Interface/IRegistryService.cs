namespace LorveLia.Core.Interface
{
    /// <summary>
    /// Registers the program in the user's registry when it is built.
    /// </summary>
    public interface IRegistryService
    {
    }
}
