/*
 * A skill type with English, Arabic and display names and a nullable code. It declares its own
 * creation and modification fields.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class SkillTypeModel : IAuditModel
    {
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Not nullable here, unlike the ModificationDate in TermAndConditionModel.
        /// </summary>
        public DateTime ModificationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public int? SkillTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string DisplayName { get; set; }
    }
}
