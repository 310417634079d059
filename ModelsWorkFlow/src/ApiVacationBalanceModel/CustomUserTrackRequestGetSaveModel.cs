/*
 * Groups a list of security groups, a list of tracks and one user's track record; both lists are
 * null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiVacationBalanceModel
{
    public class CustomUserTrackRequestGetSaveModel
    {
        public List<Models.Common.SecurityGroupModel> Groups { get; set; }
        public List<Models.WorkFlow.ApiDto.ApiTrackModel> StoreTrackRequest { get; set; }
        public Models.WorkFlow.ApiDto.ApiEmployeeTrackModel UserTrack { get; set; }
    }
}
