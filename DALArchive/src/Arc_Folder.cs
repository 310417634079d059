/*
 * Entity row for a folder in a tree. ParentID and Arc_ParentFolder point up, and Arc_SubFolders
 * holds the children, so a null ParentID marks a folder with no parent. Each folder holds its
 * files and its privilege rows and references a SecurityUser.
 */
namespace DAL.Archive
{
    using System;
    using System.Collections.Generic;

    public partial class Arc_Folder
    {
        public Arc_Folder()
        {
            // All three collections start empty, so a newly constructed folder has no null
            // navigation lists.
            this.Arc_File = new HashSet<Arc_File>();
            this.Arc_SubFolders = new HashSet<Arc_Folder>();
            this.Arc_FolderPrivilege = new HashSet<Arc_FolderPrivilege>();
        }


        public int FolderCode { get; set; }
        public string FolderName { get; set; }
        public Nullable<int> ParentID { get; set; }
        public int UserCode { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public Nullable<System.DateTime> ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int CreatedBy { get; set; }


        public virtual ICollection<Arc_File> Arc_File { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
        public virtual ICollection<Arc_Folder> Arc_SubFolders { get; set; }
        public virtual Arc_Folder Arc_ParentFolder { get; set; }
        public virtual ICollection<Arc_FolderPrivilege> Arc_FolderPrivilege {get;set;}
}
}
