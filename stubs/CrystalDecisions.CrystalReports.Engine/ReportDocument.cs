// Part of the Crystal Reports stand-in: a report that is loaded from its .rpt file, handed its data and
// exported. Without a layout engine, every export format gives the report's data as CSV text: the rows of
// the data set, table or list handed to SetDataSource (a title line with the file name when none was).
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : Component
    {
        private object _dataSource;
        private string _logon;
        private readonly System.Collections.Generic.Dictionary<string, object> _parameters = new System.Collections.Generic.Dictionary<string, object>();

        public string FileName { get; private set; }

        public ReportDefinition ReportDefinition { get; } = new ReportDefinition();

        /// <summary>
        /// The record selection (Crystal formula syntax) the report is run with.
        /// </summary>
        public string RecordSelectionFormula { get; set; }

        /// <summary>
        /// The server and database the report's tables are read from.
        /// </summary>
        public void SetDatabaseLogon(string user, string password, string server, string database)
        {
            _logon = server + "/" + database;
        }

        /// <summary>
        /// Values of the report's parameter fields, by name.
        /// </summary>
        public void SetParameterValue(string name, object value)
        {
            _parameters[name] = value;
        }

        public virtual void Load(string filename)
        {
            FileName = filename;
        }

        public void SetDataSource(object dataSource)
        {
            _dataSource = dataSource;
        }

        public Stream ExportToStream(ExportFormatType formatType)
        {
            return new MemoryStream(Export());
        }

        public void ExportToHttpResponse(ExportFormatType formatType, HttpResponse response, bool asAttachment, string attachmentName)
        {
            var bytes = Export();
            response.Clear();
            response.ContentType = "text/csv";
            if (asAttachment)
                response.AddHeader("Content-Disposition", "attachment; filename=\"" + attachmentName + ".csv\"");
            response.BinaryWrite(bytes);
            response.End();
        }

        public void Close()
        {
            _dataSource = null;
        }

        private byte[] Export()
        {
            var text = new StringBuilder();
            if (!string.IsNullOrEmpty(FileName))
                text.AppendLine(Csv(Path.GetFileNameWithoutExtension(FileName)));

            switch (_dataSource)
            {
                case DataSet set:
                    foreach (DataTable table in set.Tables)
                        WriteTable(text, table);
                    break;
                case DataTable table:
                    WriteTable(text, table);
                    break;
                case IEnumerable rows when !(_dataSource is string):
                    WriteObjects(text, rows.Cast<object>().Where(r => r != null).ToList());
                    break;
            }
            return Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(text.ToString())).ToArray();
        }

        private static void WriteTable(StringBuilder text, DataTable table)
        {
            text.AppendLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(c => Csv(c.ColumnName))));
            foreach (DataRow row in table.Rows)
                text.AppendLine(string.Join(",", row.ItemArray.Select(v => Csv(Convert.ToString(v, CultureInfo.InvariantCulture)))));
        }

        private static void WriteObjects(StringBuilder text, System.Collections.Generic.List<object> rows)
        {
            if (rows.Count == 0)
                return;
            var properties = rows[0].GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).ToList();
            text.AppendLine(string.Join(",", properties.Select(p => Csv(p.Name))));
            foreach (var row in rows)
                text.AppendLine(string.Join(",", properties.Select(p =>
                    Csv(p.DeclaringType.IsInstanceOfType(row) ? Convert.ToString(p.GetValue(row), CultureInfo.InvariantCulture) : ""))));
        }

        private static string Csv(string value)
        {
            value = value ?? "";
            return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
