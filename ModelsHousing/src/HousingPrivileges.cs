namespace Models.Housing
{
    /// <summary>
    /// The security privileges of the employee housing screens.
    /// </summary>
    public enum HousingPrivileges
    {
        HousingTransactionView = 8001,
        HousingTransactionAdd = 8002,
        HousingTransactionEdit = 8003,
        HousingTransactionSave = 8004,
        HousingTransactionDelete = 8005
    }
}
