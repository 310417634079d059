namespace BLL.Base
{
    /// <summary>
    /// The general request mail templates (of EmailTemplateTypes) a request screen sends when a request
    /// is added, approved or refused.
    /// </summary>
    public enum EmailTemplateTypeGeneral
    {
        Add = EmailTemplateTypes.GeneralRequesterSubmittedTransaction,
        Approve = EmailTemplateTypes.GeneralRequesterApprovedTransaction,
        Refuse = EmailTemplateTypes.GeneralRequesterDeclinedApprovedTransaction
    }
}
