/*
 * Links a report grouping entry to a column and table by name, with English and Arabic display
 * names.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ReportGroupColumnModel
    {
        public int ReportGroupColumnCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string ColumnName { get; set; }
        public string TableName { get; set; }
    }
}
