/*
 * User-level privilege row in dbo.Arc_FolderPrivilegeDetail, declared as a detail of the
 * Arc_FolderPrivilege table through FolderPrivilegeCode, which is the key of FolderPrivilegeModel.
 * It holds view and edit flags plus display names and selection state.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Models.Base;

namespace Models.Archive
{
    [Table("Arc_FolderPrivilegeDetail", Schema = "dbo")]
    [PrimaryKey("FolderPrivilegeDetailCode")]
    [MasterTable("Arc_FolderPrivilege", "dbo")]
    [MasterTableForeignKey("FolderPrivilegeCode")]
    public class FolderPrivilegeDetailModel
    {
        public Int32? FolderPrivilegeDetailCode { get; set; }

        public Int32? FolderPrivilegeCode { get; set; }

        public Int32? UserCode { get; set; }

        public Boolean ViewFolder { get; set; }

        public Boolean EditFolder { get; set; }

        public string UserName { get; set; }
        public string GroupUserName { get; set; }




        public int? UserGroupCode { get; set; } = null;
        public bool IsSelected { get; set; } = false;

    }
}
