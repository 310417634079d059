/*
 * Serves a page showing a dated timeline of events and a set of minimum-requirement percentages,
 * both built from fixed in-memory lists. Index returns the page shell. The partial actions return
 * view fragments, and GetEvents returns the timeline entries as JSON. The two private builders
 * create fresh lists on every call, so nothing is shared between requests. The two model classes
 * at the foot of the file carry the data.
 */
using ERPWeb.Controllers;
using Models.Base;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class DualLadderPathController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// Passes no model to the timeline fragment; the event data is served separately by
        /// GetEvents.
        /// </summary>
        [HttpGet]
        public ActionResult GetDualLadderPath() {
            return PartialView("_TimelinePath");
        }

        /// <summary>
        /// Builds four events in ascending date order. Images is never set, so it is null in every
        /// entry and serialises as null from GetEvents.
        /// </summary>
        private List<TimelineEventModel> GetTimelineEventModels()
        {
            return new List<TimelineEventModel>()
            {
                new TimelineEventModel
                    {
                        EventDate = new DateTime(2010, 1, 1),
                        Description = "Joined Zaltatec Description",
                        Title = "Joined Zaltatec Title",
                        Subtitle = "Joined Zaltatec Subtitle",
                        Actions = "Joined Zaltatec Actions",
                    },
                new TimelineEventModel
                    {
                        EventDate = new DateTime(2010, 7, 2),
                        Description = "Got his MBA Degree Description",
                        Title = "Got his MBA Degree Title",
                        Subtitle = "Got his MBA Degree Subtitle",
                        Actions = "Got his MBA Degree Actions"
                    },
                new TimelineEventModel
                    {
                        EventDate = new DateTime(2011, 5, 15),
                        Description = "Promoted for financial grade 3 Description",
                        Title = "Promoted for financial grade 3 Title",
                        Subtitle = "Promoted for financial grade 3 Subtitle",
                        Actions = "Promoted for financial grade 3 Actions"
                    },
                new TimelineEventModel
                    {
                        EventDate = new DateTime(2014, 9, 20),
                        Description = "Process Simulation Using HYSYS program Description",
                        Title = "Process Simulation Using HYSYS program Title",
                        Subtitle = "Process Simulation Using HYSYS program Subtitle",
                        Actions = "Process Simulation Using HYSYS program Actions"
                    },
            };
        }

        /// <summary>
        /// Returns three requirements with Percentage values 78, 51 and 50 as plain integers;
        /// nothing here limits them to a 0–100 range.
        /// </summary>
        private List<MinimumRequirementModel> GetMinimumRequirementModels()
        {
            return new List<MinimumRequirementModel>()
            {
                new MinimumRequirementModel
                {
                    Percentage = 78,
                    Title = "Minimum years of experience"
                },
                new MinimumRequirementModel
                {
                    Percentage = 51,
                    Title = "Educational requirement / certificates"
                },
                new MinimumRequirementModel
                {
                    Percentage = 50,
                    Title = "Individual development plan (IDP)"
                },
            };
        }

        /// <summary>
        /// AllowGet is required because MVC rejects JSON responses to GET requests by default. The
        /// action has no verb attribute, so it answers both GET and POST.
        /// </summary>
        public JsonResult GetEvents()
        {
            return Json(GetTimelineEventModels(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike the other fragment actions, this one hands its list to the partial as the model.
        /// </summary>
        public ActionResult GetMinimumRequirements()
        {
            return PartialView("_MinimumRequirements", GetMinimumRequirementModels());
        }

        [HttpGet]
        public ActionResult GetIDP()
        {
            return PartialView("_IDP");
        }
    }

    /// <summary>
    /// Timeline entry serialised property by property by GetEvents. Only EventDate is a value type;
    /// the string properties default to null when not set.
    /// </summary>
    public class TimelineEventModel
    {
        public DateTime EventDate { get; set; }
        public string Description { get; set; }
        public string Subtitle { get; set; }
        public string Title { get; set; }
        public string Images { get; set; }
        public string Actions { get; set; }

    }
    /// <summary>
    /// One requirement row for the _MinimumRequirements partial: a title and an integer Percentage.
    /// </summary>
    public class MinimumRequirementModel
    {
        public int Percentage { get; set; }
        public string Title { get; set; }

    }
}
