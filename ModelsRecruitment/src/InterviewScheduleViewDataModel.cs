using System.Collections.Generic;

namespace Models.Recruitment
{
    /// <summary>
    /// The interview schedule of an applying stage.
    /// </summary>
    public class InterviewScheduleViewDataModel
    {
        public List<InterviewScheduleModel> InterviewScheduleList { get; set; }
    }
}
