/*
 * One plugin setting stored on the CRM server: the key (account code and id), the plugin code and
 * the settings JSON.
 */
namespace Obsalin
{
    public class Pluginsetting
    {
        public long Id { get; set; }
        public string Kd { get; set; }
        public string Plugin { get; set; }
        public string Isi { get; set; }

        public Pluginsetting()
        {
        }

        public Pluginsetting(string kd, string plugin, string isi)
        {
            Kd = kd;
            Plugin = plugin;
            Isi = isi;
        }
    }
}
