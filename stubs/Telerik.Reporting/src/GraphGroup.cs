// Part of the Telerik Reporting stand-in: a category or series group of a chart.
using System.Collections.Generic;

namespace Telerik.Reporting
{
    public class GraphGroup
    {
        public string Name { get; set; }

        public List<Grouping> Groupings { get; } = new List<Grouping>();
    }
}
