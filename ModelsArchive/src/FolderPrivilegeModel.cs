/*
 * Folder privilege record in dbo.Arc_FolderPrivilege. It sets view and edit flags on a folder for
 * a user group, has an AllUsers flag and audit columns, and lists its detail rows from
 * Arc_FolderPrivilegeDetail.
 */
using Models.Archive.Resources;
using Models.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Archive
{
    [Table("Arc_FolderPrivilege", Schema = "dbo")]
    [PrimaryKey("FolderPrivilegeCode")]
    public class FolderPrivilegeModel : IAuditModel
    {
        public Int32? FolderPrivilegeCode { get; set; }

        public Int32? FolderCode { get; set; }

        public Int32? UserGroupCode { get; set; }

        public Boolean ViewFolder { get; set; }

        public Boolean EditFolder { get; set; }

        public Boolean AllUsers { get; set; }

        public Int32? CreatedBy { get; set; }

        public DateTime CreationDate { get; set; }

        public Int32? ModifiedBy { get; set; }

        public DateTime? ModificationDate { get; set; }



        /// <summary>
        /// Detail rows share this record's FolderPrivilegeCode. The list is not created here and
        /// starts null.
        /// </summary>
        public List<FolderPrivilegeDetailModel> Arc_FolderPrivilegeDetail { get; set; }

        public string UserGroupName { get; set; }
        public bool IsSelected { get; set; } = false;
    }
}
