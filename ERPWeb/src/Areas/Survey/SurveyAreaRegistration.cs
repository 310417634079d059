/*
 * Registers the Survey MVC area with one route, Survey/{controller}/{action}/{id}, where action
 * defaults to Index and id may be left out.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.Survey
{
    public class SurveyAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Survey";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "Survey_default",
                "Survey/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
