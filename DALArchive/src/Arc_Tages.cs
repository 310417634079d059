/*
 * Entity row for a named tag with a description and audit fields. Arc_FileTages holds the join
 * rows that tie it to files, so one tag can mark many files.
 */
namespace DAL.Archive
{
    using System;
    using System.Collections.Generic;

    public partial class Arc_Tages
    {
        public Arc_Tages()
        {
            // Starts empty, so links can be added before the tag is saved.
            this.Arc_FileTages = new HashSet<Arc_FileTages>();
        }

        public int TageCode { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTime CreationDate { get; set; }
        public Nullable<System.DateTime> ModificationDate { get; set; }
        public Nullable<int> ModifiedBy { get; set; }

        public virtual ICollection<Arc_FileTages> Arc_FileTages { get; set; }
    }
}
