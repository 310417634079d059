/*
 * Tests that PMS and appraisal actions refuse callers holding only a neighbouring privilege. Some
 * tests call the controller action inside a Site that grants one privilege and expect the
 * UnAuthorized view. Others pull the action's DALTATOPermissionActionAttribute through Filter and
 * run OnActionExecuting directly on a fake context. On a GET the refusal is read from the recorded
 * redirect; on a POST it is read from the JSON result.
 */
using TestSupport;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb;
using ERPWeb.Areas.Appraisal.Controllers;
using ERPWeb.Areas.PMS.Controllers;
using ERPWeb.Helper;
using Models.Appraisal;
using Models.PMS;
using Xunit;

namespace Areas.Tests
{
    /// <summary>
    /// Who may post or open the PMS measure and goal objective screens and the appraisal evaluation type and final
    /// approval screens: each change needs the privilege of the screen's own change, not only a sign-in or a
    /// neighbouring privilege.
    /// </summary>
    public class PmsAndAppraisalPrivilegeTests
    {
        /// <summary>
        /// Only HttpMethod is overridden; the filter's answer depends on it.
        /// </summary>
        private sealed class Request : HttpRequestBase
        {
            private readonly string _method;
            public Request(string method) { _method = method; }
            public override string HttpMethod => _method;
        }

        /// <summary>
        /// Records the redirect target instead of sending one, so the test can read where the
        /// filter sent the user.
        /// </summary>
        private sealed class Response : HttpResponseBase
        {
            public string RedirectedTo { get; private set; }
            public override void Redirect(string url) => RedirectedTo = url;
        }

        // Only the members the privilege filter reads: the request's method and the response it redirects.
        private sealed class Context : HttpContextBase
        {
            /// <summary>
            /// Answer is kept as the concrete Response so its RedirectedTo can be read after the
            /// filter runs.
            /// </summary>
            private readonly HttpRequestBase _request;
            public Response Answer { get; } = new Response();
            public Context(string method) { _request = new Request(method); }
            public override HttpRequestBase Request => _request;
            public override HttpResponseBase Response => Answer;
        }

        /// <summary>The privilege filter the named action of the controller carries.</summary>
        private static DALTATOPermissionActionAttribute Filter<T>(string action) =>
            Assert.Single(typeof(T).GetMethods().Where(m => m.Name == action)
                .SelectMany(m => m.GetCustomAttributes(typeof(DALTATOPermissionActionAttribute), true).Cast<DALTATOPermissionActionAttribute>()));

        [Fact]
        public async Task A_new_measure_category_is_not_added_with_the_update_privilege_alone()
        {
            // Only the Update privilege is granted, so adding a new category must be refused.
            using (var site = new Site((int)SecurityPrivilegeType.Update))
            {
                var result = await site.Ask(() => site.Controller(new MeasureCategoryController(null)).Save(new MeasureCategoryModel()));

                Assert.Equal(CommonView.UnAuthorized, Assert.IsType<ViewResult>(result).ViewName);
            }
        }

        [Fact]
        public void The_goal_objective_setting_screen_is_not_opened_with_the_manage_privilege_alone()
        {
            using (new Site((int)Operations.ManageAppraisalGoalObjective))
            {
                // A GET context, so the filter's refusal shows up as a redirect.
                var context = new Context("GET");

                // Runs the attribute directly, with no routing or controller; the context carries
                // only the fake request and response.
                Filter<AppraisalGoalObjectiveController>(nameof(AppraisalGoalObjectiveController.SettingAppraisalGoalObjective))
                    .OnActionExecuting(new ActionExecutingContext { HttpContext = context });

                Assert.Equal("UnAuthorizedAccess", context.Answer.RedirectedTo);
            }
        }

        [Fact]
        public void A_measure_setting_assignation_is_not_cancelled_without_the_assignation_privilege()
        {
            using (new Site(10116))
            {
                // A POST context; the refusal here is not a redirect but comes back as the
                // action's Result.
                var action = new ActionExecutingContext { HttpContext = new Context("POST") };

                Filter<MeasureSettingController>(nameof(MeasureSettingController.DeleteMeasureSettingAssignation)).OnActionExecuting(action);

                // The result is read as JSON, and its success flag is expected to be false.
                Assert.Equal(false, Site.Json(action.Result, "success"));
            }
        }

        [Fact]
        public void A_final_evaluation_is_not_saved_and_approved_with_the_view_privilege_alone()
        {
            using (var site = new Site((int)AppraisalPrivileges.ApprovalEvaluationElementEmployeeView))
            {
                // The services are null; a refusal is expected before any of them is used.
                var result = site.Controller(new ApprovalEvaluationElementFinalController(null, null, null, null, null, null))
                    .SaveEmployeeFinalEvaluation(new EvaluationTypeEmployeeElementModel());

                Assert.Equal(CommonView.UnAuthorized, Assert.IsType<ViewResult>(result).ViewName);
            }
        }

        [Fact]
        public void An_allowed_evaluator_is_not_removed_from_an_evaluation_type_with_the_view_privilege_alone()
        {
            using (var site = new Site((int)AppraisalPrivileges.EvaluationType))
            {
                // The refusal is expected whatever these arguments name, since only the
                // EvaluationType privilege is granted.
                var result = site.Controller(new EvaluationTypeController(null, null, null, null, null, null))
                    .DeleteEmployeeEvaluation(5, 1, 1, false);

                Assert.Equal(CommonView.UnAuthorized, Assert.IsType<ViewResult>(result).ViewName);
            }
        }
    }
}
