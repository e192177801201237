/*
 * A file to send: its path or address and its caption.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class ObsalinFile
    {
        public string Filename { get; set; }
        public string Caption { get; set; }
    }
}
