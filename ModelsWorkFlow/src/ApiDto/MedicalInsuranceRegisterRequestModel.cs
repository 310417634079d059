using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The medical insurance part of a master request: its insurance status and the family members
    /// to register (or cancel).
    /// </summary>
    public class MedicalInsuranceRegisterRequestModel
    {
        public int MedicalInsuranceRequestStatusCode { get; set; }
        public MedicalInsuranceRequestStatusModel MedicalInsuranceRequestStatusCodeNavigation { get; set; }
        public List<MedicalInsuranceRequestFamilyMemberModel> MedicalInsuranceRequestFamilyMembers { get; set; }
    }
}
