namespace ERPWeb.Areas.CommWorkFlow
{
    /// <summary>
    /// E-mail template types (EmailTemplateTypeCode) of the signature mails of the extra-curricular
    /// activity requests.
    /// </summary>
    public enum TrackEmailBodyTypeEnum
    {
        ExtraCurricularActivityPrepareTypeEN = 911, // value not given by the first commit
        ExtraCurricularActivityApprovedTypeEN = 912, // value not given by the first commit
        ExtraCurricularActivityRejectedTypeEN = 913 // value not given by the first commit
    }
}
