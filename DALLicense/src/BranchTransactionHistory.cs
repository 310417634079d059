/*
 * Maps the branch history table. Each row repeats the columns of a Branch row as they were at one
 * write, together with the user and time of that write. The row is keyed by its own
 * BranchTransactionHistoryCode under the LicenseEntities key rule, so one branch can have many
 * rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.License
{
    /// <summary>
    /// A copy of a branch row written after each add or edit, with who wrote it and when.
    /// </summary>
    public class BranchTransactionHistory
    {
        public int BranchTransactionHistoryCode { get; set; }
        /// <summary>
        /// Points back at Branch.BranchId and repeats across rows.
        /// </summary>
        public int BranchId { get; set; }
        public int ClientCode { get; set; }
        public Nullable<int> BranchCode { get; set; }
        public string Name { get; set; }
        public string NameAr { get; set; }
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string LogDatabaseName { get; set; }
        public string DCenterFolderName { get; set; }
        public bool IsVisible { get; set; }
        public bool IsDefault { get; set; }
        public string EmployeesCountLicense { get; set; }
        public string UsersCountLicense { get; set; }
        public string ConcurrentUsersCountLicense { get; set; }
        public string InventoryBranchCountLicense { get; set; }
        public string InventoryBranchCountAboveLicense { get; set; }
        /// <summary>
        /// Not nullable, unlike ModifiedBy on Branch, so every history row names a writer and a
        /// time.
        /// </summary>
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
