// Part of the Kendo.Mvc stand-in: a node of a tree view's data (id, text, icon, expanded, children).
using System.Collections.Generic;

namespace Kendo.Mvc.UI
{
    public class TreeViewItemModel
    {
        public TreeViewItemModel()
        {
            Items = new List<TreeViewItemModel>();
        }

        public string Id { get; set; }

        public string Text { get; set; }

        public string ImageUrl { get; set; }

        public bool Expanded { get; set; }

        public List<TreeViewItemModel> Items { get; set; }
    }
}
