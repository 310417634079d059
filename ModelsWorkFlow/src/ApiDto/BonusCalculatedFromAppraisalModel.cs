using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The annual work incentives calculated by the appraisal, to be filed as bonus requests on the track.
    /// </summary>
    public class BonusCalculatedFromAppraisalModel
    {
        public int TrackCode { get; set; }
        public List<CalcAnnualWorkIncentiveModel> ListCalcAnnualWorkIncentive { get; set; }
    }
}
