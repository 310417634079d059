/*
 * Drives MeetingController against the REST back end through ApiMeetingService and
 * IntegrationManager, with back-end calls run through site.Ask. The first test saves a meeting and
 * reads it back from the grid. The second registers topic 4 at the back end and opens a new
 * meeting. It then attaches topic 4 and tries topic 9, which was never registered, and removes
 * topic 4 again. One controller instance is kept for all of this, so each MeetingTopic_Read sees
 * the list built by the calls before it.
 */
using TestSupport;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration;
using ERPWeb.Areas.Meeting;
using ERPWeb.Areas.Meeting.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Meeting;
using Xunit;

namespace Areas.Tests
{
    /// <summary>
    /// Meetings are kept at the REST back end (MeetingController, ApiMeetingService, IntegrationManager); while one is
    /// edited, the topics attached to it are kept between requests and only topics the back end knows are attached.
    /// </summary>
    public class MeetingTests
    {
        /// <summary>
        /// Builds a new controller with a new service and integration manager on every call.
        /// </summary>
        private static MeetingController Meetings(Site site) => site.Controller(new MeetingController(new ApiMeetingService(new IntegrationManager())));

        /// <summary>
        /// Unwraps a grid answer down to its row list.
        /// </summary>
        private static IList Rows(ActionResult result) => (IList)((DataSourceResult)((JsonResult)result).Data).Data;

        [Fact]
        public async Task A_saved_meeting_is_listed_in_the_meeting_grid()
        {
            using (var site = new Site())
            {
                var saved = await site.Ask(() => Meetings(site).Save(new MeetingModel { MeetingNo = "17" }));
                var grid = await site.Ask(() => Meetings(site).Meeting_Read(new DataSourceRequest { Page = 1, PageSize = 10 }, new QuickSearchModel()));

                Assert.Equal(true, Site.Json(saved, "success"));
                // Expects exactly one row, the meeting saved with number 17.
                Assert.Equal("17", Assert.IsType<MeetingModel>(Assert.Single(Rows(grid))).MeetingNo);
            }
        }

        [Fact]
        public async Task A_new_meeting_attaches_known_topics_only_and_lets_them_go_again()
        {
            using (var site = new Site())
            {
                // Only topic 4 is registered at the back end; topic 9 is not, which the unknown
                // case below relies on.
                await site.Ask(() => new ApiMeetingService(new IntegrationManager()).AddTopic(new TopicModel { TopicCode = 4, Name = "Budget", Arabic_Name = "الميزانية" }));
                var meeting = Meetings(site);
                // Opening the form with a null code starts a new meeting on this controller before
                // topics are attached.
                await site.Ask(() => meeting.Save((int?)null));

                var known = await site.Ask(() => meeting.AddMeetingTopic(4));
                var unknown = await site.Ask(() => meeting.AddMeetingTopic(9));
                var attached = Rows(meeting.MeetingTopic_Read(new DataSourceRequest { Page = 1, PageSize = 10 })).Cast<TopicModel>().Select(t => t.Name).ToList();
                // Removing topic 4 leaves the attached list empty, because topic 9 was never
                // attached.
                meeting.RemoveMeetingTopic(4);
                var left = Rows(meeting.MeetingTopic_Read(new DataSourceRequest { Page = 1, PageSize = 10 }));

                // A known topic is answered with the topic itself, and an unknown one with success
                // false.
                Assert.Equal("Budget", Assert.IsType<TopicModel>(((JsonResult)known).Data).Name);
                Assert.Equal(false, Site.Json(unknown, "success"));
                Assert.Equal(new[] { "Budget" }, attached);
                Assert.Empty(left);
            }
        }
    }
}
