using BLL.Base;

namespace BLL.Personal
{
    /// <summary>
    /// The mail templates of the new hire request, as EmailTemplateTypes.
    /// </summary>
    public enum CmSettingsEnum
    {
        NewHireRequestEmailTemplate = EmailTemplateTypes.NewHireRequesterSubmittedTransaction,
        NewHireRequestApprovedEmailTemplate = EmailTemplateTypes.NewHireRequesterApprovedTransaction,
        NewHireRequestRefusedEmailTemplate = EmailTemplateTypes.NewHireRequesterDeclinedApprovedTransaction
    }
}
