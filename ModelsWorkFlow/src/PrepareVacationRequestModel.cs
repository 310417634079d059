/*
 * Gathers the values a vacation request is prepared with. These are four DependOn text settings, a
 * flag for splitting combined vacations, the combined vacation itself, the offered months and
 * year, and lists of mission places and vacation types. The lists are null until assigned.
 */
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
        public ApiCombinedVacationsRequestModel CombinedVacation { get; set; }
        /// <summary>
        /// The months and the year offered when the vacation is asked in time.
        /// </summary>
        public List<Models.Base.LookupModel> months { get; set; }
        /// <summary>
        /// An int that reads 0 when unset. It goes together with months.
        /// </summary>
        public int Year { get; set; }
        public List<MissionPlaceModel> MissionPlaces { get; set; }
        public List<VacationTypeModel> VacationTypes { get; set; }
    }
}
