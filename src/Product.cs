/*
 * Holds one catalogue item, either copied from a dynamic object with fallbacks or fetched by id
 * through a script run in the page. A fetched result goes through Json.NET into a new Product, and
 * any failure is logged and yields null.
 */
using System;
using Newtonsoft.Json.Linq;
using Obsalin;
using System.Threading.Tasks;

namespace Obsalin
{
    public class Product : Obsalin.Base
    {
        public string id { get; set; }
        public string price { get; set; }
        public string thumbnailUrl { get; set; }
        public string currency { get; set; }
        public string name { get; set; }
        public int quantity { get; set; }
        public Product() { }

        public Product(FrmWhatsApp frmPlugin, dynamic data)
            : base(frmPlugin)
        {
            id = data.id;
            // A missing price becomes the string "0" and a missing quantity becomes 1; other
            // absent fields stay null.
            price = data.price != null ? data.price : "0";
            thumbnailUrl = data.thumbnailUrl;
            currency = data.currency;
            name = data.name;
            quantity = data.quantity != null ? data.quantity : 1;
        }

        public async Task<Product> getData(string productId)
        {
            Product Hasil = null;
            try
            {
                // The script's result is converted to a JObject so Json.NET maps matching property
                // names onto a fresh instance made by the parameterless constructor.
                var result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsGetProductMetadata, productId);
                if (result != null)
                    Hasil = JObject.FromObject(result).ToObject<Product>();
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"getData '{productId}' : {ex.Message}", "Error", true);
            }
            return Hasil;
        }
    }
}
