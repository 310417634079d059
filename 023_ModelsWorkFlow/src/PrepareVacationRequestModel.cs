using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PrepareVacationRequestModel
    {
        public string WFDayOffDependOn { get; set; }
        public string WFOtherVacDependOn { get; set; }
        public string WfHolidayBalanceVacDependOn { get; set; }
        public string WfVacBalanceCalcDependOn { get; set; }
        public bool AllowCombiendVacationSplit { get; set; }
    }
}
