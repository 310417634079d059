using Models.Archive.Resources;
using Models.Base;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Archive
{
    /// <summary>
    /// Reads per-user archive storage from the SecurityUser table, keyed by UserCode. FileSize is
    /// in bytes; a null MaxStorageSize means no limit has been set.
    /// </summary>
    [PrimaryKey("UserCode")]
    [Table("SecurityUser", Schema = "dbo")]
    public class UserArchiveStorageModel : IAuditModel
    {

        /// <summary>
        /// كود المستخدم
        /// </summary>
        public int UserCode { get; set; }

        /// <summary>
        /// كود الموظف 
        /// </summary>
        public int EmployeeCode { get; set; }


        /// <summary>
        /// اسم الموظف
        /// </summary>
        public string EmployeeName { get; set; }

        /// <summary>
        /// القسم
        /// </summary>
        public string SectionName { get; set; }

        /// <summary>
        /// مساحة الاستخدام المفحددة للموظف
        /// </summary>
        public int? MaxStorageSize { get; set; }
        
        /// <summary>
        /// حجم الملف
        /// </summary>
        public decimal FileSize { get; set; }

        /// <summary>
        /// الحجم
        /// </summary>
        public decimal Size => Math.Round(this.FileSize / 1024 / 1024, 2);
    }
}
