// Part of the Telerik Reporting stand-in: an element of a report definition with a name and child items
// (a report holds sections, a section holds items).
using System.Collections.ObjectModel;

namespace Telerik.Reporting
{
    public abstract class ReportItemBase
    {
        protected ReportItemBase()
        {
            Items = new ItemCollection();
        }

        public string Name { get; set; }

        public ItemCollection Items { get; }

        public class ItemCollection : Collection<ReportItemBase>
        {
        }
    }
}
