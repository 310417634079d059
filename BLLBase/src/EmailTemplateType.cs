namespace BLL.Base
{
    /// <summary>
    /// E-mail template types of the disclaimer signatures, by the EmailTemplateTypeCode of the
    /// template type table.
    /// </summary>
    public enum EmailTemplateType
    {
        DisclaimerSignatoryDirect = 701, // value not given by the first commit
        DisclaimerSignatorySupervisor = 702, // value not given by the first commit
        DisclaimerSignatoryRejected = 703 // value not given by the first commit
    }
}
