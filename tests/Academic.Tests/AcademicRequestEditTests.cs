/*
 * Checks that the publication and sponsorship request controllers refuse an edit after loading the
 * stored request through the academic service. One stored request already has an approval; the
 * other has MainType 1. Each refusal returns a JSON result with a false status, and the lookup is
 * the only service call.
 */
using TestSupport;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.WFAcademic;
using ERPWeb.Areas.WFAcademic.Controllers;
using ERPWeb.Areas.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using Xunit;

namespace Academic.Tests
{
    public class AcademicRequestEditTests
    {
        /// <summary>
        /// Reads a property of the JSON result's data object by reflection. A missing or wrongly
        /// cased name makes GetProperty return null, and the test fails with a
        /// NullReferenceException.
        /// </summary>
        private static object Data(ActionResult result, string name)
        {
            object data = ((JsonResult)result).Data;
            return data.GetType().GetProperty(name).GetValue(data);
        }

        [Fact]
        public async Task APublicationRequestThatHasAnApprovalIsNotEdited()
        {
            var academic = new RecordingApi<IApiWFAcademicService>();
            academic.Responses["GetPublication"] = new ApiMasterRequestsModel { MasterRequestCode = 7, HaveAnyApproval = true };
            var workFlow = new RecordingApi<IApiWorkFlowService>();

            var result = await new PublicationRequestController(academic.Service, workFlow.Service)
                .Save(new ApiMasterRequestsModel { MasterRequestCode = 7 });

            Assert.Equal(false, Data(result, "status"));
            Assert.Equal(WFCommonRes.MsgCantEditRequestHaveAction, Data(result, "message"));
            // The lookup being the single recorded call shows the controller stopped before
            // calling any save method.
            Assert.Equal("GetPublication", Assert.Single(academic.Calls)[0]);
        }

        [Fact]
        public async Task ASponsorshipCancellationRequestIsNotEdited()
        {
            var academic = new RecordingApi<IApiWFAcademicService>();
            academic.Responses["GetSponser"] = new ApiMasterRequestsModel { MasterRequestCode = 5, MainType = 1 };
            var workFlow = new RecordingApi<IApiWorkFlowService>();

            var result = await new SponserRequestController(academic.Service, workFlow.Service)
                .Save(new ApiMasterRequestsModel { MasterRequestCode = 5 });

            // This controller names the flag "Status", while the publication controller uses
            // "status"; the lookup by name is case-sensitive.
            Assert.Equal(false, Data(result, "Status"));
            Assert.Equal("GetSponser", Assert.Single(academic.Calls)[0]);
        }
    }
}
