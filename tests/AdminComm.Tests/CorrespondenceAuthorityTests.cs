/*
 * Each controller is built with null for its service and is run over a hand-made HttpContext. That
 * context carries an in-process session holding the LoggedUser and application state holding
 * AppSettings with the chosen ACMode. Because the service is null, every asserted result comes
 * from checks made before any service call. Depending on the check, a result is read as a
 * _ShowMessage view, the Security/UnAuthorized view or a JSON answer.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using ERPWeb.Areas.AdminComm.Controllers;
using Models;
using Models.AdminComm;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Dashboard;
using Xunit;

namespace AdminComm.Tests
{
    /// <summary>
    /// Who may route a correspondence, open the correspondence dashboard and delegate an authority:
    /// the checks the screens make on the logged-in user and the AC mode (ACMode 26: every location
    /// needs its AC authority) before anything goes to the back end.
    /// </summary>
    public class CorrespondenceAuthorityTests
    {
        /// <summary>
        /// AddHttpSessionStateToContext must run before the user is stored, or context.Session has
        /// nowhere to keep it. AppSettings goes into Application because that is where the
        /// controller reads ACMode and the time zone.
        /// </summary>
        private static T Controller<T>(T controller, LoggedUser user, int acMode) where T : Controller
        {
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/AdminComm", ""), new HttpResponse(new StringWriter()));
            var session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            context.Session["LoggedUser"] = user;
            context.Application["AppSettings"] = new AppSettings { ACMode = acMode, TimeZoneInfo = System.TimeZoneInfo.Utc };
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(context), new RouteData(), controller);
            return controller;
        }

        /// <summary>
        /// The user is always code 7 at location 1, with one authority (code 3, kind 3), no
        /// locations and only the privileges passed in. With no privileges passed, the user has
        /// none at all.
        /// </summary>
        private static LoggedUser User(int ceoAuthorityCode, int acAuthorityCode, params int[] privileges)
        {
            return new LoggedUser
            {
                UserCode = 7,
                LocationCode = 1,
                CEOAuthorityCode = ceoAuthorityCode,
                ACAuthorityCode = acAuthorityCode,
                UserAuthorities = new List<AuthorityM> { new AuthorityM { AuthorityCode = 3, AuthorityKind = 3 } },
                UserLocations = new List<SecurityUserLocationModel>(),
                UserPrivileges = new List<int>(privileges)
            };
        }

        /// <summary>
        /// Fails the test unless the action returned the _ShowMessage view with a WindowMessage
        /// model; otherwise it returns that message's text.
        /// </summary>
        private static string Message(ActionResult result)
        {
            var view = Assert.IsType<ViewResult>(result);
            Assert.Equal("_ShowMessage", view.ViewName);
            return Assert.IsType<WindowMessage>(view.Model).Message;
        }

        /// <summary>
        /// A model error on Subject makes a user who passes every authority check get a JSON
        /// refusal. Without it, the action would go on to the null service.
        /// </summary>
        private static Task<ActionResult> Refer(LoggedUser user, int acMode, bool validModel = true)
        {
            var controller = Controller(new IncomingTransactionController(null), user, acMode);
            if (!validModel)
                controller.ModelState.AddModelError("Subject", "The subject is required.");
            return controller.ReferralTransaction(new TransactionModel { TransactionCode = 1 });
        }

        [Fact]
        public async Task In_mode_26_a_correspondence_is_not_routed_from_a_location_without_an_AC_authority()
        {
            // A CEO authority is present but the AC authority is 0, so in mode 26 the AC message
            // is what stops the referral.
            var result = await Refer(User(ceoAuthorityCode: 1, acAuthorityCode: 0), acMode: 26);

            Assert.Equal(ValidationMessageRes.MsgACAuthorityUndefinedForLocation, Message(result));
        }

        [Fact]
        public async Task In_another_mode_the_same_user_gets_past_the_AC_authority_check()
        {
            // The same user with ACMode 0 gets past the AC check. The Subject error then comes
            // back as the JSON message, which shows the authority checks were passed.
            var result = await Refer(User(ceoAuthorityCode: 1, acAuthorityCode: 0), acMode: 0, validModel: false);

            var data = Assert.IsType<JsonResult>(result).Data;
            Assert.Equal(false, data.GetType().GetProperty("success").GetValue(data));
            Assert.Equal("The subject is required.", data.GetType().GetProperty("message").GetValue(data));
        }

        [Fact]
        public async Task A_correspondence_is_not_routed_from_a_location_without_a_CEO_authority()
        {
            // Here the AC authority is set (5) and the CEO authority is 0, so the CEO message is
            // the one returned.
            var result = await Refer(User(ceoAuthorityCode: 0, acAuthorityCode: 5), acMode: 26);

            Assert.Equal(ValidationMessageRes.MsgCEOAuthorityUndefinedForLocation, Message(result));
        }

        [Fact]
        public async Task The_dashboard_needs_its_privilege_and_in_mode_26_the_location_AC_authority()
        {
            // Both users lack an AC authority. The one without the DashBoard privilege gets the
            // UnAuthorized view instead of the AC message, so the privilege is checked first.
            var withoutPrivilege = await Controller(new AdminCommDashboardController(null), User(1, 0), 26).Index();
            var withPrivilege = await Controller(new AdminCommDashboardController(null), User(1, 0, (int)CommAuthorityIds.DashBoard), 26).Index();

            Assert.Equal("Security/UnAuthorized", Assert.IsType<ViewResult>(withoutPrivilege).ViewName);
            Assert.Equal(ValidationMessageRes.MsgACAuthorityUndefinedForLocation, Message(withPrivilege));
        }

        [Fact]
        public async Task Changing_a_delegation_needs_the_edit_privilege_even_when_adding_one_is_allowed()
        {
            // Only the add privilege is granted, and the user's authorities are removed so that an
            // add which passes the privilege check stops at the authority check.
            var user = User(1, 5, (int)AdminCommPrivileges.ManageAuthorityDelegationAdd);
            user.UserAuthorities = null;

            var edit = await Controller(new AuthorityDelegationController(null), user, 26).Save(5);
            // A null code means a new delegation and needs only the add privilege. Code 5 is an
            // edit and is refused with the UnAuthorized view.
            var add = await Controller(new AuthorityDelegationController(null), user, 26).Save((int?)null);

            Assert.Equal("Security/UnAuthorized", Assert.IsType<ViewResult>(edit).ViewName);
            Assert.Equal(ValidationMessageRes.MsgUserAuthorityUndefined, Message(add));
        }
    }
}
