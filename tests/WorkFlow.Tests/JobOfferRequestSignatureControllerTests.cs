/*
 * Checks that JobOfferRequestSignatureController.Save refuses a batch in which one row has
 * Approved = 0, answering with the SelectAnotherOption message as JSON. The controller is built
 * without its constructor and given a fake HttpContextBase. That context's Application returns
 * settings with a UTC time zone, which is enough for Save to reach its check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ERPWeb.Areas.WorkFlow.Controllers;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow.ApiDto;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// A batch of job offer signatures with any row still unanswered is refused before a single
    /// signature is saved.
    /// </summary>
    public class JobOfferRequestSignatureControllerTests
    {
        private sealed class Application : HttpApplicationStateBase
        {
            /// <summary>
            /// Every key returns the same AppSettings, so whatever name Save reads from application
            /// state, it gets a UTC time zone.
            /// </summary>
            public override object this[string name] => new AppSettings { TimeZoneInfo = TimeZoneInfo.Utc };
        }

        private sealed class Context : HttpContextBase
        {
            public override HttpApplicationStateBase Application { get; } = new Application();
        }

        [Fact]
        public void ABatchWithAnUnansweredSignatureIsRefused()
        {
            var controller = (JobOfferRequestSignatureController)FormatterServices.GetUninitializedObject(typeof(JobOfferRequestSignatureController));
            // The ControllerContext is what lets the controller reach the fake context and its
            // Application.
            controller.ControllerContext = new ControllerContext(new Context(), new RouteData(), controller);

            // .Result blocks until the async Save finishes. The first row is answered and the
            // second is not.
            var result = (JsonResult)controller.Save(new List<ApiMasterRequestsSignatureModel>
            {
                new ApiMasterRequestsSignatureModel { Approved = 1 },
                new ApiMasterRequestsSignatureModel { Approved = 0 }
            }).Result;

            // Anonymous types with the same property names in the same order print the same
            // ToString, so comparing strings checks both success and message without access to the
            // controller's own anonymous type.
            Assert.Equal(new { success = false, message = ValidationMessageRes.SelectAnotherOption }.ToString(), result.Data.ToString());
        }
    }
}
