namespace Models.Base
{
    /// <summary>
    /// The keys of the dictionary that describes one row action of a grid's action menu.
    /// </summary>
    public enum ActionsKeys
    {
        Colors_Class = 1,
        Icon = 2,
        ActionType = 3,
        Url = 4,
        jsFunctionParams = 5,
        isOpenRedirect = 6,
        IsDisableReasonApiUrlProperty = 7,
        Text = 8,
        SpecialFunc = 9,
        IdProperty = 10,
        ParamsProperty = 11,
        RedirectFunc = 12,
        RedirectUrl = 13,
        EditWindowId = 14,
        DeleteGridId = 15,
        ArFlagProperty = 16,
        EncryptFlagProperty = 17,
        EncryptArValProperty = 18,
        EncryptValTypeProperty = 19,
        EncryptValLengthProperty = 20
    }
}
