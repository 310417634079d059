/*
 * Ties a privilege to one route by area, controller, action name and HTTP method, with an int
 * action type; SecurityPrivilegeID keys the parent privilege.
 */
namespace DAL.Common
{
    public partial class SecurityPrivilegeAction
    {
        public int ID { get; set; }
        public string AreaName { get; set; }
        public string ControllerName { get; set; }
        public string ActionName { get; set; }
        public int ActionType { get; set; }
        public string HTTPMethod { get; set; }
        public int SecurityPrivilegeID { get; set; }
    
        public virtual SecurityPrivilege SecurityPrivilege { get; set; }
    }
}
