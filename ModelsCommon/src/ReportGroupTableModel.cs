/*
 * A report group table entry: integer code and a single name.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ReportGroupTableModel
    {
        public int ReportGroupTableCode { get; set; }
        public string Name { get; set; }
    }
}
