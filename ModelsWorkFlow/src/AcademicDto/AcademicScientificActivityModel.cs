/*
 * Describes one scientific activity by nullable codes, each paired with a navigation object;
 * nothing in this class keeps a code and its navigation object in step.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicScientificActivityModel
    {
        public int? ScientificActivityTypeCode { get; set; }
        public AcademicScientificActivityTypeModel ScientificActivityTypeCodeNavigation { get; set; }
        public int? BeneficiaryTypeCode { get; set; }
        public AcademicBeneficiaryTypeModel BeneficiaryTypeCodeNavigation { get; set; }
        public string BeneficiaryTitle { get; set; }
        /// <summary>
        /// BeneficiaryNUOrOther is a plain int, so it reads 0 when never set.
        /// </summary>
        public int BeneficiaryNUOrOther { get; set; }
        public int? EventLocationType { get; set; }
        public AcademicAgencyTypeModel EventLocationTypeNavigation { get; set; }
    }
}
