/*
 * Registers the "Recruitment" MVC area with one route, "Recruitment/{controller}/{action}/{id}".
 * The action defaults to Index, the id is optional, and the controller has no default, so every
 * URL must name one.
 */
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment
{
    public class RecruitmentAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Recruitment";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "Recruitment_default",
                "Recruitment/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
