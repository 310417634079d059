namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCommitteeTypeModel
    {
        public int? CommitteeTypeCode { get; set; }
        public int? CommitteeCategoryCode { get; set; }
    }
}
