namespace Models.Base
{
    /// <summary>
    /// The keys of the dictionary that describes one action button of a form.
    /// </summary>
    public enum ActionsButtonKeys
    {
        ToolTipText = 1,
        Type = 2,
        ActionType = 3,
        WindowId = 4,
        FormId = 5,
        GridId = 6,
        ExtraValidationValid = 7,
        ActionParamFileName = 8,
        BackUrl = 9
    }
}
