/*
 * File search filter. UserCode, CreatedBy and UserGroupCode are plain ints, while the folder,
 * name, serial, creator, tag and date-range criteria are nullable or strings so they can be left
 * out.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.Archive
{
    public class FileSearch 
    {        
        public int UserCode { get; set; }
        public int? createdByUserId { get; set; }
        public int? FolderCode { get; set; }
        public string FileName { get; set; }
        public int? FileSerial { get; set; }
        public DateTime? FromFileDate { get; set; }
        public DateTime? ToFileDate { get; set; }
        public int CreatedBy { get; set; }
        public List<int?> FileTagesCodes { get; set; }
        public int UserGroupCode { get; set; }

        public bool WorkByFolderPrivilege {  get; set; }
    }
}
