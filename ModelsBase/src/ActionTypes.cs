namespace Models.Base
{
    /// <summary>
    /// The kind of a row action in a grid's action menu; None is the default when an action gives none.
    /// </summary>
    public enum ActionTypes
    {
        None = 0,
        Details = 1,
        Print = 2,
        EditAjax = 3,
        EditAjaxMultiParam = 4,
        Delete = 5,
        Ativate = 6,
        ActivateMultiParams = 7,
        ActionSwitchWithParameters = 8,
        ActionWithMultipleParameters = 9,
        View = 10,
        DeleteCustom = 11,
        CustomFunction = 12
    }
}
