/*
 * Tries course plans through CoursePlanController built over ApiTrainingService and
 * IntegrationManager inside a Site harness. Status changes are awaited through site.Ask, and their
 * JSON responseText is compared with CoursePlanRes messages. Outline entries are added to one
 * controller instance and read back level by level through CoursePlanOutLineList_Read.
 * CoursesPlanningController.Index is called before and after the user is given privilege 7021.
 */
using TestSupport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.Routing;
using DALTATO.Integration;
using ERPWeb.Areas.Training.Controllers;
using ERPWeb.Areas.Training.Services;
using Kendo.Mvc.UI;
using Models.Training;
using Models.Training.Resources;
using Xunit;

namespace Areas.Tests
{
    /// <summary>
    /// Training course plans: their status changes go to the training back end (CoursePlanController,
    /// ApiTrainingService, IntegrationManager) and answer with what the new status means; a plan's outline is kept
    /// as a tree while it is edited; the planning screen needs its privilege.
    /// </summary>
    public class TrainingTests
    {
        /// <summary>
        /// Each call builds a new controller. The outline test keeps the single instance it gets
        /// from here across all of its adds and reads.
        /// </summary>
        private static CoursePlanController Plans(Site site) => site.Controller(new CoursePlanController(new ApiTrainingService(new IntegrationManager())));

        [Fact]
        public async Task A_plan_put_on_hold_or_closed_says_so()
        {
            using (var site = new Site())
            {
                // Plan 5 is moved to status 0 and then to status 2, and each status answers with
                // its own message.
                var onHold = await site.Ask(() => Plans(site).ChangeCoursePlanStatus(5, 0));
                var closed = await site.Ask(() => Plans(site).ChangeCoursePlanStatus(5, 2));

                Assert.Equal(CoursePlanRes.TheCourseStatusHasBeenChangedTheTrainingCourseplanisonHoldMsg, Site.Json(onHold, "responseText"));
                Assert.Equal(CoursePlanRes.TheCourseStatusofTheTrainingCourseplanHasBeenChangedtoClosedMsg, Site.Json(closed, "responseText"));
                Assert.Equal(true, Site.Json(closed, "success"));
            }
        }

        [Fact]
        public void A_plan_outline_lists_each_level_under_its_parent_and_a_heading_saved_again_replaces_itself()
        {
            using (var site = new Site())
            {
                var plan = Plans(site);
                // The outline calls run with a SiteRootUrl built over the controller's own
                // HttpContext and empty route data.
                plan.Url = new SiteRootUrl(new RequestContext(plan.HttpContext, new RouteData()));
                Guid root = Guid.NewGuid(), child = Guid.NewGuid();
                plan.AddCoursePlanOutLine(new CoursePlanOutLineModel { CoursePlanOutLineCode = root, Name = "Basics" });
                plan.AddCoursePlanOutLine(new CoursePlanOutLineModel { CoursePlanOutLineCode = child, ParentCode = root, Name = "Tools" });
                // This is the same code as the previous add under the same parent, so the renamed
                // entry replaces "Tools" instead of becoming a sibling, and the level under root
                // holds exactly one name.
                plan.AddCoursePlanOutLine(new CoursePlanOutLineModel { CoursePlanOutLineCode = child, ParentCode = root, Name = "Tools and safety" });

                // A null parent reads the top level and root reads the level under it. The
                // JsonResult data is cast to the tree-node list.
                var top = (List<TreeViewFolderModelGuid>)((JsonResult)plan.CoursePlanOutLineList_Read(new DataSourceRequest(), null, null)).Data;
                var under = (List<TreeViewFolderModelGuid>)((JsonResult)plan.CoursePlanOutLineList_Read(new DataSourceRequest(), root, null)).Data;

                var heading = Assert.Single(top);
                // hasChildren is true because the child entry sits under Basics.
                Assert.Equal(("Basics", true), (heading.FolderName, heading.hasChildren));
                Assert.Equal(new[] { "Tools and safety" }, under.Select(n => n.FolderName));
            }
        }

        [Fact]
        public void The_courses_planning_screen_needs_its_privilege()
        {
            using (var site = new Site())
            {
                // Without privilege 7021, Index answers with the Security/UnAuthorized view. After
                // the code is added, the same call shows the page with ViewBag.Year set from the
                // year argument.
                var refused = site.Controller(new CoursesPlanningController()).Index(2026, 3);
                site.User.UserPrivileges.Add(7021);
                var shown = site.Controller(new CoursesPlanningController()).Index(2026, 3);

                Assert.Equal("Security/UnAuthorized", ((ViewResult)refused).ViewName);
                Assert.Equal(2026, ((ViewResult)shown).ViewBag.Year);
            }
        }
    }
}
