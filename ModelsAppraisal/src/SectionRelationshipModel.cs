/*
 * Maps the SectionRelationship table, linking a section to a related section under one department
 * relationship. DepartmentRelationshipModel holds these rows in SectionRelationships, and the
 * MasterTableForeignKey attribute names DepartmentRelationshipCode, a property of this class.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("SectionRelationship", Schema = "Appraisal")]
    [MasterTable("DepartmentRelationship", "dbo")]
    [PrimaryKey("SectionRelationshipCode")]
    [MasterTableForeignKey("DepartmentRelationshipCode")]
    public class SectionRelationshipModel : IAuditModel
    {
        /// <summary>
        /// This key is nullable, while DepartmentRelationshipModel.DepartmentRelationshipCode is
        /// not.
        /// </summary>
        public int? SectionRelationshipCode { get; set; }

        public int DepartmentRelationshipCode { get; set; }

        public string SectionCode { get; set; }

        public string RelatedSectionCode { get; set; }
        public string RelatedSectionName { get; set; }

        public bool IsSelected { get; set; }
    }
}
