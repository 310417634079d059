/*
 * A committee type that carries its CommitteeCategoryCode alongside its own code and names.
 */
namespace Models.WorkFlow.AcademicDto
{
    public class AcademicCommitteeTypeModel
    {
        public int? CommitteeTypeCode { get; set; }
        public int? CommitteeCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
