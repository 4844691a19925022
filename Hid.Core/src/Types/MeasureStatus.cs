namespace Hid.Core.Types
{
    /// <summary>
    /// The program a measurement was taken with. Its text is the measurement's name.
    /// </summary>
    public class MeasureStatus
    {
        public Measurements Program { get; set; }

        public override string ToString()
        {
            return Program.ToString();
        }
    }
}
