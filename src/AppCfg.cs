/*
 * The program-wide settings that the code reads as App.Cfg, taken from the settings file.
 */
namespace Obsalin
{
    public class AppCfg
    {
        public string BaseUrl { get; set; }
        public string Theme { get; set; }
        public string Rabbit_HostName { get; set; }
        public string Rabbit_Domain { get; set; }
    }
}
