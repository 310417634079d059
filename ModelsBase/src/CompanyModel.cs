namespace Models.Base
{
    /// <summary>
    /// A licensed company. The counts are the licensed limits, stored encrypted with the customer
    /// code and read back as numbers; null means no limit was read.
    /// </summary>
    public class CompanyModel
    {
        public int? CompanyCode { get; set; }

        public string CompanyName { get; set; }

        public string CompanyArabicName { get; set; }

        public int CustomerCode { get; set; }

        public string GMName { get; set; }

        public string HRName { get; set; }

        public int? EmployeesCount { get; set; }

        public int? UsersCount { get; set; }

        public int? ConcurrentUsersCount { get; set; }

        public int? PermissionUsersCount { get; set; }

        public int? InventoryBranchCount { get; set; }

        public int? InventoryBranchAboveCount { get; set; }

        public bool HasWhatsAppService { get; set; }

        public bool LicenseByClient { get; set; }

        public string MobileSkin { get; set; }

        public int? ModifiedBy { get; set; }
    }
}
