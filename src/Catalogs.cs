/*
 * One product of the account's catalog as the page returns it.
 */
namespace Obsalin
{
    public class Catalogs
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal PriceAmount1000 { get; set; }
        public string CatalogWid { get; set; }
    }
}
