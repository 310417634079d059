// Part of the Kendo.Mvc stand-in: conditions joined with and/or ("(A~eq~1~or~A~eq~2)").
using System.Collections.Generic;

namespace Kendo.Mvc
{
    public class CompositeFilterDescriptor : IFilterDescriptor
    {
        public CompositeFilterDescriptor()
        {
            FilterDescriptors = new List<IFilterDescriptor>();
        }

        public FilterCompositionLogicalOperator LogicalOperator { get; set; }

        public IList<IFilterDescriptor> FilterDescriptors { get; set; }
    }
}
