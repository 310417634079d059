namespace Models.WorkFlow
{
    /// <summary>
    /// The values a medical inquiry request mail template can show.
    /// </summary>
    public class MedicalInquiryRequestFields
    {
    }
}
