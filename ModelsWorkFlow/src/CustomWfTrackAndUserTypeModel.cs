/*
 * Pairs one complete track from Models.Personal with a list of user types.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CustomWfTrackAndUserTypeModel
    {
        public Models.Personal.ApiCompleteTrackModel TrackNavigation { get; set; }
        public List<UserTypeModel> usertTypeNavigation { get; set; }
    }
}
