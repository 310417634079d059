/*
 * A professional development community service with its service type code and type object, a
 * partner code and a total budget; the type code and type object are set independently.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicProfessionalDevelopmentCommunityServiceModel
    {
        public int? ServiceTypeCode { get; set; }
        public AcademicProfDevCommServiceTypeModel ServiceTypeCodeNavigation { get; set; }
        public int? PartnerCode { get; set; }
        public decimal? TotalBudget { get; set; }
    }
}
