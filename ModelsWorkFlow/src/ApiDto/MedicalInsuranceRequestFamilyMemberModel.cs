namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// A family member on a medical insurance request, known by the id number.
    /// </summary>
    public class MedicalInsuranceRequestFamilyMemberModel
    {
        public int MasterRequestCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string IdNumber { get; set; }
    }
}
