/*
 * Holds a catalogue item's id, retailer id, name and description, copied directly from a dynamic
 * object with no defaults, so absent fields stay null.
 */
using Newtonsoft.Json.Linq;
using Obsalin;

namespace Obsalin
{
    public class ProductMetadata : Obsalin.Base
    {
        public string id { get; set; }
        public string retailer_id { get; set; }
        public string name { get; set; }
        public string description { get; set; }

        public ProductMetadata() { }

        public ProductMetadata(FrmWhatsApp frmPlugin, dynamic data)
            : base(frmPlugin)
        {
            id = data.id;
            retailer_id = data.retailer_id;
            name = data.name;
            description = data.description;
        }
    }
}
