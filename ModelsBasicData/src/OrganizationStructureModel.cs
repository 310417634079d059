/*
 * Carries one organisation unit between storage and the organisation chart: its identity and place
 * in the tree, its names in both languages, its category styling, and the manager details the
 * chart shows. The groups linked to the unit travel in OrganizationStructureAndGroups, and Audit
 * holds the creation and modification data.
 */
using System.Collections.Generic;

namespace Models.BasicData
{
    /// <summary>
    /// A unit of the organisation structure (a tree through ParentId, 0 at the top), with what the
    /// organisation chart shows of its manager.
    /// </summary>
    public class OrganizationStructureModel
    {
        public int? OrganizationStructureId { get; set; }

        public int? OrganizationStructureCode { get; set; }

        public int? ParentId { get; set; }

        public string OrganizationStructureName { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public string Nickname { get; set; }

        public string Arabic_Nickname { get; set; }

        public int? OrganizationCategoryCode { get; set; }

        public string CategoryFontColor { get; set; }

        public string CategoryBackgroundColor { get; set; }

        public string CategoryFontSize { get; set; }

        /// <summary>
        /// Typed as a nullable int rather than a bool, so null is a separate state from 0.
        /// </summary>
        public int? ViewInOrgChart { get; set; }

        public int? EmployeeCode { get; set; }

        public string EmployeeGuide { get; set; }

        public string EmployeeName { get; set; }

        public string EmployeNameAr { get; set; }

        public string Position { get; set; }

        public string PositionName { get; set; }

        public string PositionNameAr { get; set; }

        public string Section { get; set; }

        public string SectionName { get; set; }

        public string SectionNameAr { get; set; }

        /// <summary>
        /// Held as a string, not a DateTime, so it is neither parsed nor checked here.
        /// </summary>
        public string HiringDate { get; set; }

        public string UserImagePass { get; set; }

        /// <summary>
        /// The constructor leaves this null, unlike Audit, so readers must check it before
        /// enumerating.
        /// </summary>
        public List<OrganizationStructureAndGroupModel> OrganizationStructureAndGroups { get; set; }

        /// <summary>
        /// Created with each instance, so callers can set audit fields without a null check.
        /// </summary>
        public global::Models.Base.CreateModifyModel Audit { get; set; } = new global::Models.Base.CreateModifyModel();
    }
}
