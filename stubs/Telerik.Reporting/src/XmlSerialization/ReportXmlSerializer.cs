// Part of the Telerik Reporting stand-in: reads a .trdx report file into a report definition: its name, its
// data source (SQL command and connection), its sections and their items (sub-reports with their file,
// picture boxes, and the rest by name).
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Telerik.Reporting.XmlSerialization
{
    public class ReportXmlSerializer
    {
        public IReportDocument Deserialize(Stream stream)
        {
            var root = XDocument.Load(stream).Root;
            if (root == null || root.Name.LocalName != "Report")
                throw new InvalidOperationException("The file holds no report definition.");
            return ReadReport(root);
        }

        private static Report ReadReport(XElement element)
        {
            var report = new Report { Name = Value(element, "Name") };

            var sources = Child(element, "DataSources")?.Elements().ToList();
            if (sources != null && sources.Count > 0)
            {
                var name = Value(element, "DataSourceName");
                // Picks the data source named by DataSourceName, or else the first one. Only a
                // SqlDataSource becomes report.DataSource. Any other kind leaves it null in this
                // stub, while Telerik's serializer reads every data source type it defines.
                var source = sources.FirstOrDefault(s => name != null && Value(s, "Name") == name) ?? sources[0];
                if (source.Name.LocalName == "SqlDataSource")
                {
                    report.DataSource = new SqlDataSource
                    {
                        Name = Value(source, "Name"),
                        ConnectionString = Value(source, "ConnectionString"),
                        SelectCommand = Value(source, "SelectCommand")
                    };
                }
            }

            ReadItems(element, report);
            return report;
        }

        private static void ReadItems(XElement element, ReportItemBase parent)
        {
            var items = Child(element, "Items");
            if (items == null)
                return;

            foreach (var child in items.Elements())
            {
                ReportItemBase item;
                switch (child.Name.LocalName)
                {
                    case "SubReport":
                        var uri = Child(child, "ReportSource")?.Elements().FirstOrDefault(e => e.Name.LocalName == "UriReportSource");
                        item = new SubReport { ReportSource = uri == null ? null : new UriReportSource { Uri = Value(uri, "Uri") } };
                        break;
                    case "PictureBox":
                        item = new PictureBox { Value = Value(child, "Value") };
                        break;
                    default:
                        item = new ReportItem();
                        break;
                }
                item.Name = Value(child, "Name");
                ReadItems(child, item);
                parent.Items.Add(item);
            }
        }

        private static XElement Child(XElement element, string name)
        {
            return element.Elements().FirstOrDefault(e => e.Name.LocalName == name);
        }

        // a setting is written as an attribute or as a child element (Owner.Setting or Setting)
        private static string Value(XElement element, string name)
        {
            var attribute = element.Attributes().FirstOrDefault(a => a.Name.LocalName == name);
            if (attribute != null)
                return attribute.Value;
            return element.Elements().FirstOrDefault(e =>
                e.Name.LocalName == name || e.Name.LocalName.EndsWith("." + name, StringComparison.Ordinal))?.Value;
        }
    }
}
