namespace Models.DALTATOWebClients
{
    /// <summary>
    /// The per-branch settings of the client database: each value is an AppSettingId of table
    /// AppSettings, and a branch's value sits in BranchAppSettings.
    /// </summary>
    public enum ClientKeySetting
    {
        LoginPage = 1,
        DateConfig = 2,
        CalendarType = 3,
        Timezone = 4,
        CompanyPhoto = 5,
        BranchPath = 6
    }
}
