/*
 * Maps the company history table. Each row repeats the columns of a Company row as they were at
 * one write, together with the user and time of that write. The row is keyed by
 * CompanyTransactionHistoryCode under the LicenseEntities key rule, so one company can have many
 * rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.License
{
    /// <summary>
    /// A copy of a company row written after each add or edit, with who wrote it and when.
    /// </summary>
    public class CompanyTransactionHistory
    {
        public int CompanyTransactionHistoryCode { get; set; }
        /// <summary>
        /// Points back at Company.CompanyCode and repeats across rows.
        /// </summary>
        public int CompanyCode { get; set; }
        public string CompanyName { get; set; }
        public string CompanyArabicName { get; set; }
        public int CustomerCode { get; set; }
        public string GMName { get; set; }
        public string HRName { get; set; }
        public string EmployeesCount { get; set; }
        public string UsersCount { get; set; }
        public string ConcurrentUsersCount { get; set; }
        public string PermissionUsersCount { get; set; }
        public string InventoryBranchCount { get; set; }
        public string InventoryBranchAboveCount { get; set; }
        public bool LicenseByClient { get; set; }
        public string HasWhatsAppService { get; set; }
        public string MobileSkin { get; set; }
        /// <summary>
        /// Not nullable, unlike ModifiedBy on Company, so every history row names a writer and a
        /// time.
        /// </summary>
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
