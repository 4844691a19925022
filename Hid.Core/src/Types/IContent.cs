/*
 * Describes a measured value: its id, its unit code and its decimal places.
 */
namespace Hid.Core.Types
{
    public interface IContent
    {
        short MeasureId { get; set; }
        byte UnitId { get; }
        byte Decimals { get; }
    }
}
