/*
 * Client start-up stages with explicit numbers; READY is 3, and no member has 2.
 */
namespace Obsalin
{
    public enum Status
    {
        INITIALIZING = 0,
        AUTHENTICATING = 1,
        READY = 3,
    }
}
