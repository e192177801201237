/*
 * File helpers.
 */
using System;
using System.IO;

namespace Obsalin
{
    public static class FileFolderHelpers
    {
        public static string GetBase64FromFile(string path)
        {
            // Reads the whole file into memory at once; a missing or unreadable file throws.
            return Convert.ToBase64String(File.ReadAllBytes(path));
        }
    }
}
