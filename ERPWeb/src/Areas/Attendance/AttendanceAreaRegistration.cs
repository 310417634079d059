/*
 * Registers the Attendance MVC area and maps its URLs to controllers in the area through one
 * default route.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.Attendance
{
    public class AttendanceAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Attendance";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // No controller default is given, so a URL must name one; the action falls back to
            // Index and id may be left out.
            context.MapRoute(
                "Attendance_default",
                "Attendance/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
