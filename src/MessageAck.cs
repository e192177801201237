/*
 * Delivery states with fixed numbers that rise as a message progresses, from -1 for an error
 * through 0 pending to 4 played.
 */
namespace Obsalin
{
    public enum MessageAck
    {
        ACK_ERROR = -1,
        ACK_PENDING = 0,
        ACK_SERVER = 1,
        ACK_DEVICE = 2,
        ACK_READ = 3,
        ACK_PLAYED = 4
    }
}
