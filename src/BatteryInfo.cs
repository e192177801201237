/*
 * The phone's battery state.
 */
namespace Obsalin
{
    public class BatteryInfo
    {
        public int battery { get; set; }
        public bool plugged { get; set; }
    }
}
