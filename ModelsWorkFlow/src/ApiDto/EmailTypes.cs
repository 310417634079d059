namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// E-mail template types (EmailTemplateTypeCode) of the signature mails that name them by EmailTypes.
    /// </summary>
    public enum EmailTypes
    {
        PGSupervisionSubtituteSignature = 901, // value not given by the first commit
        PGSupervisionSubtituteAppSignature = 902, // value not given by the first commit
        PGSupervisionSubtituteRejectSignature = 903, // value not given by the first commit
        ChangeSectionDepartRequest_reject = 904, // value not given by the first commit
        ChangeSectionDepartRequest_returned = 905, // value not given by the first commit
        ChangeSectionDepartRequest_reply = 906, // value not given by the first commit
        SendOfferForCndidate = 473 // the code of BLL.Base.EmailTemplateTypes.SendOfferForCndidate
    }
}
