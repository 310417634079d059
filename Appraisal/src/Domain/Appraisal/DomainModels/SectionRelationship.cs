namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A section related to another within a department relationship.
    /// </summary>
    public class SectionRelationship
    {
        public int SectionRelationshipCode { get; set; }
        public string SectionCode { get; set; }
        public string RelatedSectionCode { get; set; }
        public int DepartmentRelationshipCode { get; set; }

        public virtual DepartmentRelationship DepartmentRelationship { get; set; }
    }
}
