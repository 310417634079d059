// Part of the Telerik Reporting stand-in: renders a report. This replacement has no layout engine: whatever
// format is asked for, it writes the report's title and its data (the rows of the data source it was handed,
// or those its SQL command reads) as CSV text.
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Telerik.Reporting.XmlSerialization;

namespace Telerik.Reporting.Processing
{
    public class ReportProcessor
    {
        public PrintController PrintController { get; set; }

        /// <summary>
        /// Here deviceInfo is ignored and the output always carries text/csv with a UTF-8
        /// byte-order mark. Telerik's ReportProcessor renders the named format and reads rendering
        /// settings from deviceInfo. PrintController is never read in this stub.
        /// </summary>
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            var report = Resolve(reportSource);
            var text = new StringBuilder();
            if (!string.IsNullOrEmpty(report.Name))
                text.AppendLine(Csv(report.Name));
            WriteRows(text, ReadData(report.DataSource));

            return new RenderingResult
            {
                DocumentBytes = Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(text.ToString())).ToArray(),
                MimeType = "text/csv",
                Extension = "csv",
                DocumentName = report.Name
            };
        }

        private static Report Resolve(ReportSource reportSource)
        {
            // Only instance and .trdx file sources resolve here. Any other kind, or an instance
            // holding no Report, throws ArgumentException.
            switch (reportSource)
            {
                case InstanceReportSource instance when instance.ReportDocument is Report report:
                    return report;
                case UriReportSource uri:
                    using (var stream = File.OpenRead(uri.Uri))
                        return (Report)new ReportXmlSerializer().Deserialize(stream);
                default:
                    throw new ArgumentException("The report source holds no report.", nameof(reportSource));
            }
        }

        private static DataTable ReadData(object dataSource)
        {
            switch (dataSource)
            {
                case null:
                    return new DataTable();
                case DataTable table:
                    return table;
                case DataSet set:
                    return set.Tables.Count > 0 ? set.Tables[0] : new DataTable();
                case SqlDataSource sql:
                    var result = new DataTable();
                    using (var connection = new SqlConnection(sql.ConnectionString))
                    using (var adapter = new SqlDataAdapter(sql.SelectCommand, connection))
                        adapter.Fill(result);
                    return result;
                case IEnumerable rows when !(dataSource is string):
                    return FromObjects(rows);
                default:
                    return FromObjects(new[] { dataSource });
            }
        }

        private static DataTable FromObjects(IEnumerable rows)
        {
            var table = new DataTable();
            var items = rows.Cast<object>().Where(r => r != null).ToList();
            if (items.Count == 0)
                return table;

            var properties = items[0].GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).ToList();
            foreach (var property in properties)
                table.Columns.Add(property.Name, typeof(object));
            foreach (var item in items)
                table.Rows.Add(properties.Select(p => p.DeclaringType.IsInstanceOfType(item) ? p.GetValue(item) : null).ToArray());
            return table;
        }

        private static void WriteRows(StringBuilder text, DataTable table)
        {
            text.AppendLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(c => Csv(c.ColumnName))));
            foreach (DataRow row in table.Rows)
                text.AppendLine(string.Join(",", row.ItemArray.Select(v => Csv(Convert.ToString(v, CultureInfo.InvariantCulture)))));
        }

        private static string Csv(string value)
        {
            value = value ?? "";
            return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
