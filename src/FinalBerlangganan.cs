/*
 * The data of the CRM's answer to a subscription check; the callers read only its error.
 */
namespace Obsalin
{
    public class FinalBerlangganan
    {
    }
}
