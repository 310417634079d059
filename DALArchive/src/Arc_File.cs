/*
 * Entity row for one archived file. It belongs to a folder through FolderCode and the Arc_Folder
 * navigation, and it links to tags through Arc_FileTages join rows. Creation and modification
 * dates are held both as DateTime values and as Hijri strings.
 */
namespace DAL.Archive
{
    using System;
    using System.Collections.Generic;

    public partial class Arc_File
    {
        public Arc_File()
        {
            // Starts with an empty set, so tag links can be added to a new file before it is
            // saved.
            this.Arc_FileTages = new HashSet<Arc_FileTages>();
        }

        public int FileCode { get; set; }
        public string FileName { get; set; }
        public int FolderCode { get; set; }
        public string FileDescription { get; set; }
        public int FileSize { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public Nullable<System.DateTime> ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int FileSerial { get; set; }
        public System.DateTime FileDate { get; set; }

        public virtual Arc_Folder Arc_Folder { get; set; }
        public virtual ICollection<Arc_FileTages> Arc_FileTages { get; set; }
    }
}
