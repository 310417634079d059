// Part of the Kendo.Mvc stand-in: a node of a tree view as the tree view's checked-state helpers see it.
using System.Collections.Generic;

namespace Kendo.Mvc.UI
{
    public class TreeViewItem
    {
        public TreeViewItem()
        {
            Items = new List<TreeViewItem>();
        }

        public string Id { get; set; }

        public IList<TreeViewItem> Items { get; set; }
    }
}
