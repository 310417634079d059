using System;

namespace Models.Training
{
    /// <summary>
    /// One node of an outline tree whose nodes are keyed by Guid. The lower-case members are the
    /// field names the tree widget reads.
    /// </summary>
    public class TreeViewFolderModelGuid
    {
        public Guid id { get; set; }
        public Guid? ParentCode { get; set; }
        public string FolderName { get; set; }
        public bool hasChildren { get; set; }
        public bool expanded { get; set; }
        public string imageUrl { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
