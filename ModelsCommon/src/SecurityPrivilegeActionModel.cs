/*
 * Binds one privilege (SecurityPrivilegeID) to a web action named by its area, controller, action
 * and HTTP method, with its own ID and an int ActionType.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityPrivilegeActionModel
    {
        public string ActionName { get; set; }
        public int ActionType { get; set; }
        public string AreaName { get; set; }
        public string ControllerName { get; set; }
        public string HTTPMethod { get; set; }
        public int ID { get; set; }
        public int SecurityPrivilegeID { get; set; }
    }
}
