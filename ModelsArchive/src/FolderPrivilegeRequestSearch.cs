/*
 * Query input naming a folder and a list of group codes; both may be left null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Archive
{
    public class FolderPrivilegeRequestSearch
    {
        public List<int> GroupCodeList {  get; set; }
        public Int32? FolderCode { get; set; }
    }
}
