/*
 * Carries one branch's identity, database and folder settings, visibility flags and licence counts
 * as a data class with no behaviour of its own.
 */
using System;

namespace Models.License
{
    /// <summary>
    /// A customer branch as the licence screens show it, with its licence counts in plain numbers.
    /// </summary>
    public class BranchModel
    {
        /// <summary>
        /// Nullable here, unlike the int BranchId of BranchTransactionHistoryModel, so an instance
        /// can exist with no branch id.
        /// </summary>
        public int? BranchId { get; set; }
        public int ClientCode { get; set; }
        public int? BranchCode { get; set; }
        public string Name { get; set; }
        public string NameAr { get; set; }
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string LogDatabaseName { get; set; }
        public string DCenterFolderName { get; set; }
        public bool IsVisible { get; set; }
        public bool IsDefault { get; set; }
        /// <summary>
        /// Each licence count is nullable, so an empty count stays null rather than reading as
        /// zero.
        /// </summary>
        public int? EmployeesCountLicense { get; set; }
        public int? UsersCountLicense { get; set; }
        public int? ConcurrentUsersCountLicense { get; set; }
        public int? InventoryBranchCountLicense { get; set; }
        public int? InventoryBranchCountAboveLicense { get; set; }
        /// <summary>
        /// The only audit member here; there is no modification date.
        /// </summary>
        public int? ModifiedBy { get; set; }
    }
}
