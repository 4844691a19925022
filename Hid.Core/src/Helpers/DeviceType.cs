namespace Hid.Core.Helpers
{
    public static class DeviceType
    {
        /// <summary>
        /// Whether a device of this type, given as its DeviceTypes name, answers no MIN request.
        /// </summary>
        public static bool HasNoMINCommand(string type)
        {
            return type == DeviceTypes.ZFG.ToString() || type == DeviceTypes.ZRF31.ToString();
        }
    }
}
