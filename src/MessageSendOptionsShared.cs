/*
 * The send options of the shared message types; sendMessage sends these when a shared attachment
 * or list is given.
 */
namespace Obsalin
{
    public class MessageSendOptionsShared : MessageSendOptions
    {
    }
}
