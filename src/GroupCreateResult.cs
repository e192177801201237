/*
 * The result of creating a group: its id.
 */
namespace Obsalin
{
    public class GroupCreateResult
    {
        public dynamic gid { get; set; }
    }
}
