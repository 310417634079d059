/*
 * Maps the DepartmentRelationship table, linking a department to a related department, with
 * creation audit fields, a display name and a selection flag. It owns SectionRelationshipModel
 * rows, whose MasterTableForeignKey attribute names DepartmentRelationshipCode, the key of this
 * class.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("DepartmentRelationship", Schema = "Appraisal")]
    [PrimaryKey("DepartmentRelationshipCode")]
    public class DepartmentRelationshipModel : IAuditModel
    {
        public int DepartmentRelationshipCode { get; set; }

        public string DepartmentCode { get; set; }

        public string RelatedDepartmentCode { get; set; }

        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public string RelatedDepartmentName { get; set; }
        public bool IsSelected { get; set; }
        public List<SectionRelationshipModel> SectionRelationships { get; set; }

        /// <summary>
        /// Starts SectionRelationships empty, so section links can be added without a null check.
        /// </summary>
        public DepartmentRelationshipModel()
        {
            SectionRelationships = new List<SectionRelationshipModel>();
        }
    }
}
