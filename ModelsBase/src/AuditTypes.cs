namespace Models.Base
{
    /// <summary>
    /// Kind of change written to the audit log. Insert is 1, Update 2 and Delete 3; the other
    /// spellings used by the screens share those values. The last members are operations that are
    /// neither an insert, an update nor a delete.
    /// </summary>
    public enum AuditTypes
    {
        Insert = 1,
        INSERT = Insert,
        Inserting = Insert,
        Add = Insert,
        Adding = Insert,
        AddData = Insert,
        Create = Insert,
        Created = Insert,
        Creation = Insert,
        AppModuleInsert = Insert,

        Update = 2,
        UPDATE = Update,
        update = Update,
        Updating = Update,
        Updated = Update,
        Edit = Update,
        Editing = Update,
        Modify = Update,
        ModifyData = Update,
        SpecUpdate = Update,
        AfterUpdate = Update,
        WorkingSettingsUpdate = Update,
        SystemSettingUpdated = Update,
        UpdateLoanRequestSignatures = Update,
        OverTimeRequestFinalSignature_Update = Update,

        Delete = 3,
        DELETE = Delete,
        Deleting = Delete,
        Deletion = Delete,
        Remove = Delete,
        Removing = Delete,
        RemoveData = Delete,

        OtherData = 4,
        OtherOperation = OtherData,
        FormAuditing = 5,
        Referral = 6,
        FinalApproval = 7,
        XSO = 8
    }
}
