/*
 * One participant of a group chat.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class GroupParticipant
    {
        public IdWa id { get; set; }
        public bool isAdmin { get; set; }
        public bool isSuperAdmin { get; set; }
    }
}
