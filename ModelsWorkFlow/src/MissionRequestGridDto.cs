using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    /// <summary>
    /// A mission request as the mission grid lists it: the saved request itself, as the permission request grid lists
    /// PermissionRequestModel; its id and request type open it again (Save(id, requestTypeId)).
    /// </summary>
    public class MissionRequestGridDto : MissionRequestModel
    {
    }
}
