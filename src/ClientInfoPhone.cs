/*
 * Plain holder for the phone's app version, OS version and build, maker and model.
 */
namespace Obsalin
{
    public class ClientInfoPhone
    {
        public string wa_version { get; set; }
        public string os_version { get; set; }
        public string device_manufacturer { get; set; }
        public string device_model { get; set; }
        public string os_build_number { get; set; }
    }
}
