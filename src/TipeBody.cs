/*
 * The body type of a campaign message.
 */
namespace Obsalin
{
    public enum TipeBody
    {
        TEXT = 0,
        INTERACTIVE = 1,
    }
}
