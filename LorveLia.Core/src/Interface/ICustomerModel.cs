namespace LorveLia.Core.Interface
{
    /// <summary>
    /// A customer with a cursor over its fireplaces; the MRU_ values describe the fireplace under
    /// the cursor.
    /// </summary>
    public interface ICustomerModel
    {
        string Id { get; }
        string MRU_ANLAGE_ID { get; }
        string MRU_ANLAGE_NAME { get; }
        string MRU_ANLAGE_STREET { get; }
        string MRU_ANLAGE_CITY { get; }
        FireplaceType CurrentFireplace { get; }
        void MoveNextFireplace();
    }
}
