namespace BLL.Attendance
{
    /// <summary>
    /// E-mail template types (EmailTemplateTypeCode) of the signature mails of the structure,
    /// institutional capacity building and expansion requests.
    /// </summary>
    public enum EmailTemplateIdentifier
    {
        StructInstCapBuildExpansionRequestApproveNotification = 921, // value not given by the first commit
        StructInstCapBuildExpansionRequestSentToEmp = 922, // value not given by the first commit
        StructInstCapBuildExpansionRequestReject = 923 // value not given by the first commit
    }
}
