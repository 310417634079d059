namespace Models.DALTATOWebClients
{
    /// <summary>
    /// A branch's user licence as the licence screens show it: the (decrypted) counts, the number of
    /// active users and of inventory stores.
    /// </summary>
    public class BranchLicenseSetupModel
    {
        public int? BranchId { get; set; }
        public string Name { get; set; }
        public string NameAr { get; set; }
        public string UsersCountLicense { get; set; }
        public string PermissionUsersCountLicense { get; set; }
        public int ActiveUserCount { get; set; }
        public string InventoryBranchCountLicense { get; set; }
        public string InventoryBranchCountAboveLicense { get; set; }
        public int InvStoreCount { get; set; }
    }
}
