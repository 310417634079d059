/*
 * Pairs a track-max-days record with its list of user types; both are null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class CustomTrackMaxDaysAndUserTypeModel
    {
        public TrackMaxDaysModel WfTrackMaxDayNavigation { get; set; }
        public List<UserTypeModel> WfTrackMaxDaysDetailNavigation { get; set; }
    }
}
