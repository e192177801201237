/*
 * The signed-in CRM user whose tenant and secret go with every RabbitMQ record.
 */
namespace Obsalin
{
    public class CurrentUser
    {
        public string TenantId { get; set; }
        public string Secret { get; set; }
    }
}
