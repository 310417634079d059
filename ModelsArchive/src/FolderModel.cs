using Models.Archive.Resources;
using Models.Base;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Archive
{
    /// <summary>
    /// Maps to Arc_Folder. ParentID links a folder to its parent; a null ParentID marks a folder
    /// with no parent.
    /// </summary>
    [PrimaryKey("FolderCode")]
    [Table("Arc_Folder", Schema = "dbo")]
    public class FolderModel : IAuditModel
    {
        /// <summary>
        /// kEY In database
        /// </summary>
        public int? FolderCode { get; set; }

        /// <summary>
        /// خانه اسم المجلد
        /// </summary>
        [Display(Name = "FolderNameLabel", ResourceType = typeof(UsersFilesArchiveRes))]
        [Required(ErrorMessageResourceName = nameof(UsersFilesArchiveRes.FolderNameRequired), ErrorMessageResourceType = typeof(UsersFilesArchiveRes))]
        [MaxLength(150, ErrorMessageResourceName = nameof(UsersFilesArchiveRes.FolderNameExceededMaxLength), ErrorMessageResourceType = typeof(UsersFilesArchiveRes))]
        public string FolderName { get; set; }

        /// <summary>
        /// الاب
        /// </summary>
        public int? ParentID { get; set; }

        /// <summary>
        /// لحفظ كود المستخدم
        /// </summary>
        public int? UserCode { get; set; }

       


        /// <summary>
        /// تاريخ الانشاء
        /// </summary>
        public DateTime? CreationDate { get; set; }

        /// <summary>
        /// تاريخ الانشاء هجري لعرضها في الشاشة
        /// </summary>
        public string CreationDateHijri { get; set; }

        /// <summary>
        /// تاريخ التعديل 
        /// </summary>
        public DateTime? ModificationDate { get; set; }

        /// <summary>
        /// تاريخ التعديل هجري
        /// </summary>
        public string ModificationDateHijri { get; set; }

        /// <summary>
        /// لحفظ كود المستخدم الذي أنشاء هذا المجلد
        /// </summary>
        public int? CreatedBy { get; set; }

        /// <summary>
        /// قيمة من نوع بوليد لمعرقة اذا يمكنه اضافة مجلد داخل المجلد 
        /// </summary>
        public bool AddFolderPrivilege { get; set; }


        /// <summary>
        /// قائمة الصلاجيات المسندة الى مجموعة مستخدمين
        /// </summary>
        public List<FolderPrivilegeModel> privilegeGroupLst { get; set; } = new List<FolderPrivilegeModel>();

        /// <summary>
        /// قائمة الصلاجيات المسندة الى مستخدم
        /// </summary>
        public List<FolderPrivilegeDetailModel> privilegeUserLst { get; set; } = new List<FolderPrivilegeDetailModel>();

    }
}
