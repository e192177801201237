/*
 * The CRM's answer to a subscription check: the level and how many rows it allows.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class FinalBerlangganan
    {
        public int Jumlah { get; set; }
    }
}
