using Models.WorkFlow.ApiDto;

namespace Models.WorkFlow
{
    /// <summary>
    /// The values a medical insurance request's mail template shows, as text.
    /// </summary>
    public class MedicalInsuranceRegisterRequestFields : RequestFields
    {
        public string MedicalInsuranceRequestStatusAr { get; set; }
        public string MedicalInsuranceRequestStatusEn { get; set; }
    }
}
