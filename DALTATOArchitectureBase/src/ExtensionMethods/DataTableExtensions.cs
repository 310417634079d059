using System;
using System.Collections.Generic;
using System.Data;

namespace DALTATOArchitectureBase.ExtensionMethods
{
    public static class DataTableExtensions
    {
        /// <summary>
        /// The rows of the table in the array form a Google chart data table is built from: the
        /// first row holds the column labels, each further row the values of one data row in column
        /// order (a database NULL becomes null).
        /// </summary>
        public static object[][] ConvertToGoogleDataTable(this DataTable table, params string[] columnLabels)
        {
            var rows = new List<object[]> { columnLabels };
            foreach (DataRow row in table.Rows)
            {
                var values = new object[table.Columns.Count];
                for (int i = 0; i < values.Length; i++)
                    values[i] = row[i] == DBNull.Value ? null : row[i];
                rows.Add(values);
            }
            return rows.ToArray();
        }
    }
}
