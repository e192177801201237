/*
 * A product saved into the CRM from the account's catalog.
 */
namespace Obsalin
{
    public class ProductCRM
    {
        public long Id { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string ProductDesc { get; set; }
        public decimal PriceList { get; set; }
        public decimal TotalPrice { get; set; }
        public int Quantity { get; set; }
        public string IdExt { get; set; }
        public string Extra { get; set; }
    }
}
