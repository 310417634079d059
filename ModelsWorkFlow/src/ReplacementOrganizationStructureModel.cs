/*
 * Links an organization structure to a replacement employee for a request. The grid model adds
 * names for display and an IsSelected flag for marking rows.
 */
using System.ComponentModel.DataAnnotations;

namespace Models.WorkFlow
{
    public class ReplacementOrganizationStructureModel
    {
        public int ReplacementOrganizationStructureCode { get; set; }
        public int? OrganizationStructureTypeCode { get; set; }
        public string OrganizationStructureCode { get; set; }
        public int? ReplacementEmployeeCode { get; set; }
        public int RequestCode { get; set; }
        public int? RequestTypeCode { get; set; }

    }
    public class ReplacementOrganizationStructureGridModel
    {
        /// <summary>
        /// Nullability is the reverse of the base model: here this code and RequestCode may be
        /// null, while ReplacementEmployeeCode may not.
        /// </summary>
        public int? ReplacementOrganizationStructureCode { get; set; }
        public string OrganizationStructureCode { get; set; }
        public string OrganizationStructureName { get; set; }
        public int? OrganizationStructureTypeCode { get; set; }
        public string OrganizationStructureTypeName { get; set; }
        public int ReplacementEmployeeCode { get; set; }
        public int? RequestCode { get; set; }
        public int? RequestTypeCode { get; set; }
        public bool IsSelected { get; set; }
    }
}
