/*
 * The phone's battery state.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class BatteryInfo
    {
        public int battery { get; set; }
        public bool plugged { get; set; }
    }
}
