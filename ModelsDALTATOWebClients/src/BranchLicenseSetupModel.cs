namespace Models.DALTATOWebClients
{
    /// <summary>
    /// A branch's user licence as the licence screens show it: the (decrypted) counts and the number of
    /// active users.
    /// </summary>
    public class BranchLicenseSetupModel
    {
        public int? BranchId { get; set; }
        public string Name { get; set; }
        public string NameAr { get; set; }
        public string UsersCountLicense { get; set; }
        public string PermissionUsersCountLicense { get; set; }
        public int ActiveUserCount { get; set; }
    }
}
