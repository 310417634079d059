/*
 * Holds one assignation's lower, upper and target values twice, as nullable dates and as nullable
 * decimals. Bounds left unset stay null, while the required ContributionRate defaults to zero.
 */
using System;
using System.Collections.Generic;

namespace Models.PMS
{
    public class MeasureSettingAssignationModel
    {
        public DateTime? DateLowerValue { get; set; }
        public DateTime? DateUpperValue { get; set; }
        public DateTime? DateTargetValue { get; set; }
        public decimal? NumericLowerValue { get; set; }
        public decimal? NumericUpperValue { get; set; }
        public decimal? NumericTargetValue { get; set; }
        public decimal ContributionRate { get; set; }
    }
}
