namespace Models.DALTATOWebClients
{
    /// <summary>
    /// A module licence of a client (AppModuleClient) or of a branch (AppModuleBranch). LicenseNumber
    /// is kept encrypted as it is issued.
    /// </summary>
    public class AppModuleClientModel
    {
        public int AppModuleCode { get; set; }
        public int ClientCode { get; set; }
        public bool IsLicensed { get; set; }
        public string LicenseNumber { get; set; }
    }
}
