/*
 * An endpoint given as area, controller, action and HTTP method; detail rows point to it through
 * SecurityPrivilegeEndPointId.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityPrivilegeEndPointsModel
    {
        public string ActionName { get; set; }
        public string AreaName { get; set; }
        public string ControllerName { get; set; }
        public string HTTPMethod { get; set; }
        public int Id { get; set; }
    }
}
