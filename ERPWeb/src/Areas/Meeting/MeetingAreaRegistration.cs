/*
 * Registers the Meeting area's routes: Web API controllers under Meeting/api and MVC controllers
 * under Meeting.
 */
using System.Web.Http;
using System.Web.Mvc;

namespace ERPWeb.Areas.Meeting
{
    public class MeetingAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Meeting";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // The id segment is optional, so both Meeting/api/Topic and Meeting/api/Topic/5 match.
            context.Routes.MapHttpRoute(
                "Meeting_DefaultApi",
                "Meeting/api/{controller}/{id}",
                new {id = System.Web.Http.RouteParameter.Optional }
            );

			// With no action segment, as in Meeting/Topic, the Index action runs.
			context.MapRoute(
				"Meeting_default",
                "Meeting/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
			);
        }
    }
}
