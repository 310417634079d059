namespace DAL.Base45
{
    /// <summary>
    /// Template types of the academic award mails: pending, approved, rejected. They are the
    /// researcher award request types of BLL.Base.EmailTemplateTypes (entry 351, approved 352,
    /// declined 353).
    /// </summary>
    public enum EmailTemplates
    {
        PendingAcademicAwards = 351,
        ApprovedAcademicAwards = 352,
        RejectedAcademicAwards = 353
    }
}
