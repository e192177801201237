/*
 * Writes a list to an Excel file under the temporary folder, with MiniExcel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiniExcelLibs;

namespace Obsalin
{
    public class ExportHelper
    {
        /// <summary>
        /// Returns the path of the written .xlsx file: one column for each header, the property of
        /// that name of each item.
        /// </summary>
        public string ExportListToExcel<T>(List<T> list, List<string> headers)
        {
            var rows = list.Select(item => headers.ToDictionary(h => h, h => typeof(T).GetProperty(h)?.GetValue(item))).ToList();
            string path = Path.Combine(App.PathTemp, $"{typeof(T).Name}-{DateTime.Now:yyyyMMddHHmmss}.xlsx");
            MiniExcel.SaveAs(path, rows, overwriteFile: true);
            return path;
        }
    }
}
