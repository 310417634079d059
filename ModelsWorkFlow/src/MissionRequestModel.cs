using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    /// <summary>
    /// A mission request: a permission request of an employee given a mission place, read back by its id and its
    /// request type (MissionRequest/GetMissionRequest's missionRequestId and requestTypeId).
    /// </summary>
    public class MissionRequestModel : MissionPermissionRequestModel
    {
        public int? MissionRequestId { get; set; }
        public int? RequestTypeId { get; set; }
    }
}
