/*
 * Survey header extending QuickSearchModel, holding names in two languages, survey type, employee
 * rule filter, start and end dates, and audit data.
 */
using Models.Base;
using Models.Survey.Resources;
using System;
using System.ComponentModel.DataAnnotations;

namespace Models.Survey
{
    public class SurveyModel : QuickSearchModel
    {
        public int? SurveyCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }

        [Required(ErrorMessageResourceType = typeof(SurveyRes), ErrorMessageResourceName = "SurveyTypeRequired")]
        public int SurveyTypeCode { get; set; }
        public string SurveyTypeName { get; set; }

        [Required(ErrorMessageResourceType = typeof(SurveyRes), ErrorMessageResourceName = "EmployeeRuleFilterRequired")]
        public int EmployeeRuleFilterId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Creation and modification data sits in a separate CreateModifyModel object rather than
        /// inline fields.
        /// </summary>
        public CreateModifyModel Audit { get; set; }

    }

}
