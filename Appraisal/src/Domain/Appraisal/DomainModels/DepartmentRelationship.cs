/*
 * Pairs a department with a related department by code, with audit stamps, and holds the
 * SectionRelationship rows that pair sections inside that link. Both codes are bare strings, so
 * this class checks neither that they exist nor that they differ.
 */
using System;
using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A department related to another for evaluation across departments.
    /// </summary>
    public class DepartmentRelationship
    {
        public int DepartmentRelationshipCode { get; set; }
        public string DepartmentCode { get; set; }
        public string RelatedDepartmentCode { get; set; }
        public string CreationDateHijri { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }

        public virtual ICollection<SectionRelationship> SectionRelationships { get; set; }
    }
}
