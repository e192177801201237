/*
 * Delivery information of a sent message: who received, read and played it.
 */
using System.Collections.Generic;

namespace Obsalin
{
    public class MessageInfo
    {
        public List<object> delivery { get; set; }
        public int deliveryRemaining { get; set; }
        public List<object> played { get; set; }
        public int playedRemaining { get; set; }
        public List<object> read { get; set; }
        public int readRemaining { get; set; }
    }
}
