/*
 * Records one snapshot of a customer company, with its English and Arabic names, GM and HR names,
 * mobile skin, licence counts and service flags, stamped with the creating user and date.
 */
using System;

namespace Models.License
{
    /// <summary>
    /// One saved state of a customer company, with its licence counts in plain numbers.
    /// </summary>
    public class CompanyTransactionHistoryModel
    {
        public int CompanyCode { get; set; }
        public string CompanyName { get; set; }
        public string CompanyArabicName { get; set; }
        public int CustomerCode { get; set; }
        public string GMName { get; set; }
        public string HRName { get; set; }
        public string MobileSkin { get; set; }
        /// <summary>
        /// The counts are nullable, so a missing count stays distinct from zero.
        /// </summary>
        public int? EmployeesCount { get; set; }
        public int? UsersCount { get; set; }
        public int? ConcurrentUsersCount { get; set; }
        public int? PermissionUsersCount { get; set; }
        public int? InventoryBranchCount { get; set; }
        public int? InventoryBranchAboveCount { get; set; }
        public bool HasWhatsAppService { get; set; }
        public bool LicenseByClient { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as 0 rather than null.
        /// </summary>
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
