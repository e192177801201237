/*
 * Writes a list to an Excel file under the temporary folder.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class ExportHelper
    {
        /// <summary>
        /// Returns the path of the written .xlsx file.
        /// </summary>
        public string ExportListToExcel<T>(List<T> list, List<string> headers)
        {
            throw new NotImplementedException();
        }
    }
}
