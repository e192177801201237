/*
 * The result of creating a group: its id.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class GroupCreateResult
    {
        public dynamic gid { get; set; }
    }
}
