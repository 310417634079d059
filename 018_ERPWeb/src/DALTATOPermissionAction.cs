using System.Linq;
using System.Web.Mvc;
using Models.Base.Resources;
using Models.Common;
using ERPWeb.Helper;

namespace ERPWeb
{
    public class DALTATOPermissionActionAttribute : ActionFilterAttribute
    {
        public int[] SecurityPrivilegeIDs { get; set; }

        public DALTATOPermissionActionAttribute()
        {
        }

        /// <summary>
        /// The privileges of the action, any one of which grants it.
        /// </summary>
        public DALTATOPermissionActionAttribute(int[] securityPrivilegeIDs)
        {
            SecurityPrivilegeIDs = securityPrivilegeIDs;
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Access is granted when the user holds any one of the listed privileges.
            // SecurityPrivilegeIDs must be set on the attribute, since a null array throws here.
            if (CommonHelper.CurrentUser.UserPrivileges.Any(p => SecurityPrivilegeIDs.Contains(p)))
            {
                BLL.Common.SecurityRepository secRepo = new BLL.Common.SecurityRepository(CommonHelper.BranchAppConnection, CommonHelper.CurrentLanguage);
                int systemMenuCode = secRepo.GetSystemMenuCode(SecurityPrivilegeIDs);
                // Stores the menu code in session so later requests in the same session can read
                // which menu the permitted action belongs to.
                filterContext.HttpContext.Session["CurrentMenuCode"] = systemMenuCode;
                base.OnActionExecuting(filterContext);
            }
            else
            {
                // Posts get a JSON failure instead of a redirect, so script callers can read
                // errorMessage rather than receive a page.
                if (filterContext.HttpContext.Request.HttpMethod.ToLower() == "post")
                    filterContext.Result = new JsonResult { Data = new { success = false, errorMessage = ValidationMessageRes.MsgUnauthorizedAccess } };
                else
                    filterContext.HttpContext.Response.Redirect("UnAuthorizedAccess");
            }
        }
    }
}
