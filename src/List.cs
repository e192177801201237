/*
 * One of the CRM's contact lists.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class List
    {
        public long Id { get; set; }
        public string Nm { get; set; }
    }
}
