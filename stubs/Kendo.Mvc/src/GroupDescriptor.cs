// Part of the Kendo.Mvc stand-in: one grouping level of a grid request ("Name-asc").
using System.ComponentModel;

namespace Kendo.Mvc
{
    public class GroupDescriptor : SortDescriptor
    {
    }
}
