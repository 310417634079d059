// Part of the Kendo.Mvc stand-in: one sort order of a grid request ("Name-asc").
using System.ComponentModel;

namespace Kendo.Mvc
{
    public class SortDescriptor
    {
        public SortDescriptor()
        {
        }

        public SortDescriptor(string member, ListSortDirection sortDirection)
        {
            Member = member;
            SortDirection = sortDirection;
        }

        public string Member { get; set; }

        public ListSortDirection SortDirection { get; set; }
    }
}
