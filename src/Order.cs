/*
 * Builds an order from dynamically typed incoming data, wrapping each raw product in a Product and
 * copying the amounts, currency and creation time as received.
 */
using System.Collections.Generic;

namespace Obsalin
{
    public class Order : Base
    {
        // Propiedades principales de la orden
        public List<dynamic> products { get; set; }  // Productos de la orden
        public string subtotal { get; set; }  // Subtotal de la orden
        public string total { get; set; }  // Total final de la orden
        public string currency { get; set; }  // Moneda usada en la orden
        public long createdAt { get; set; }  // Fecha de creación de la orden

        // Constructor para crear una nueva instancia de Order
        public Order()
        {
        }

        // Constructor para crear una nueva instancia de Order a partir de datos
        public Order(FrmWhatsApp frmPlugin, dynamic data) : base(frmPlugin)
        {
            // When the data has no products, the list stays null rather than empty, so readers
            // must check for null.
            if (data.products != null)
            {
                if (products == null)
                    products = new List<dynamic>();
                foreach (var product in data.products)
                {
                    // Each raw item is wrapped in a Product before it is stored.
                    Product p = new Product(frmPlugin, product);
                    products.Add(p);
                }
            }

            // These assignments are bound at runtime, so a value that cannot convert to string
            // throws here.
            subtotal = data.subtotal;
            total = data.total;
            currency = data.currency;
            // A null createdAt becomes 0, so a missing creation time reads as zero rather than
            // failing.
            createdAt = data.createdAt != null ? data.createdAt : 0;
        }
    }
}
