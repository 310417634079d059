namespace DALTATO.WebHelper.LogResult
{
    /// <summary>
    /// The system menus (SystemMenuCode) a question template may be attached to.
    /// </summary>
    public enum AllowSystemMenuInQuestionTemplate
    {
        Recruitment = 47
    }
}
