using Models.Survey.Resources;
using System;
using System.ComponentModel.DataAnnotations;

namespace Models.Survey
{
   /// <summary>
   /// Display labels for survey fields, resolved from SurveyRes by name. Each Name must match an
   /// existing SurveyRes property exactly, including the spelling SurveNameLabel; otherwise the
   /// label lookup throws. Labels follow the current UI culture unless SurveyRes.Culture is set.
   /// </summary>
   public class SurveyFields
    {
        /// <summary>
        /// Gets or sets the name of the survey.
        /// </summary>
        /// <value>
        /// The name of the survey.
        /// </value>
        [Display(ResourceType = typeof(SurveyRes), Name = "SurveNameLabel")]
        public string SurveyName { get; set; }

        /// <summary>
        /// Gets or sets the survey arabic name.
        /// </summary>
        /// <value>
        /// The survey arabic name.
        /// </value>
        [Display(ResourceType = typeof(SurveyRes), Name = "SurveyNameArLabel")]
        public string SurveyArabicName { get; set; }

        /// <summary>
        /// Gets or sets the type of the survey.
        /// </summary>
        /// <value>
        /// The type of the survey.
        /// </value>
        [Display(ResourceType = typeof(SurveyRes), Name = "TypeNameLabel")]
        public string SurveyTypeName { get; set; }

        /// <summary>
        /// Gets or sets the type name arabic.
        /// </summary>
        /// <value>
        /// The type name arabic.
        /// </value>
        [Display(ResourceType = typeof(SurveyRes), Name = "TypeNameArLabel")]
        public string SurveyTypeArabicName { get; set; }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        [Display(ResourceType = typeof(SurveyRes), Name = "StartDateLabel")]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>
        /// The end date.
        /// </value>
        [Display(ResourceType = typeof(SurveyRes), Name = "EndDateLabel")]
        public DateTime EndDate { get; set; }
    }
}
