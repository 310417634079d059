using System;
using System.IO;
using ERPWeb.Helper;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// What the appraisal report resolvers share: a report id of the form
    /// "path?x=value+value+...", the report definition read from the path under the application
    /// folder, and the '+'-separated values of the first query parameter (an empty value is null).
    /// </summary>
    internal static class AppraisalReportDefinition
    {
        public static Telerik.Reporting.Report Load(string report, out string[] values)
        {
            string path = report.Split('?')[0];
            Telerik.Reporting.Report rpt;
            using (FileStream fs = new FileStream(GetReportFilePath(path), FileMode.Open, FileAccess.Read))
            {
                var xmlSerializer = new Telerik.Reporting.XmlSerialization.ReportXmlSerializer();
                rpt = (Telerik.Reporting.Report)xmlSerializer.Deserialize(fs);
            }
            values = report.Split('?')[1].Split('&')[0].Split('=')[1].Split('+');
            return rpt;
        }

        public static string Text(string[] values, int index)
        {
            return index < values.Length && values[index] != "" ? values[index] : null;
        }

        public static int? Number(string[] values, int index)
        {
            var text = Text(values, index);
            return text == null ? (int?)null : Convert.ToInt32(text);
        }

        private static string GetReportFilePath(string relativePath)
        {
            // A path that resolves outside the application folder, for example through "..", is
            // reported as a missing file.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
            string baseWithSeparator = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(baseWithSeparator, StringComparison.OrdinalIgnoreCase))
                throw new FileNotFoundException("Report file not found.", relativePath);
            return fullPath;
        }
    }
}
