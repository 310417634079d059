using System;
using System.Collections.Generic;

namespace Models.Base
{
    /// <summary>
    /// One node of a tree view (folders, charts of accounts, stores, organisation structure). The
    /// lower-case members are the field names the tree widget reads (id, hasChildren, expanded,
    /// imageUrl, spriteCssClass, isChecked).
    /// </summary>
    public class TreeViewFolderModel
    {
        public int? id { get; set; }

        public int? Id { get; set; }

        public int? ParentID { get; set; }

        public int? ParentId { get; set; }

        public string FolderName { get; set; }

        public string Name { get; set; }

        public bool hasChildren { get; set; }

        public bool expanded { get; set; }

        public bool isChecked { get; set; }

        public string imageUrl { get; set; }

        public string spriteCssClass { get; set; }

        public bool IsMain { get; set; }

        public bool IsAddAllowed { get; set; }

        public bool ViewFolder { get; set; }

        public bool EditFolder { get; set; }

        /// <summary>
        /// The child nodes, for trees that are sent whole rather than a level at a time.
        /// </summary>
        public IEnumerable<object> Childs { get; set; }

        public int UserCode { get; set; }

        public int CreatedBy { get; set; }

        public DateTime? CreationDate { get; set; }

        public string CreationDateHijri { get; set; }

        public DateTime? ModificationDate { get; set; }

        public string ModificationDateHijri { get; set; }
    }
}
