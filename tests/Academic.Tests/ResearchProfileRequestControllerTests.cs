/*
 * Checks that saving a research profile request reads the stored request first. When that request
 * comes back with MainType 1, Save answers with a failure JSON carrying the "can't edit a request
 * that has an action" message.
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
    public class ResearchProfileRequestControllerTests
    {
        [Fact]
        public async Task AResearchProfileCancellationRequestIsNotEdited()
        {
            var academic = new RecordingApi<IApiWFAcademicService>();
            // The stored copy of request 3 is given MainType 1. The model passed to Save has no
            // MainType, so the refusal can only come from the copy that was read.
            academic.Responses["GetResearchProfile"] = new ApiMasterRequestsModel { MasterRequestCode = 3, MainType = 1 };
            var workFlow = new RecordingApi<IApiWorkFlowService>();

            var result = await new ResearchProfileRequestController(academic.Service, workFlow.Service)
                .Save(new ApiMasterRequestsModel { MasterRequestCode = 3 });

            object data = Assert.IsType<JsonResult>(result).Data;
            Assert.Equal(false, data.GetType().GetProperty("success").GetValue(data));
            Assert.Equal(WFCommonRes.MsgCantEditRequestHaveAction, data.GetType().GetProperty("Message").GetValue(data));
            // The academic service saw exactly one call, the read, so nothing was written through
            // it.
            Assert.Equal("GetResearchProfile", Assert.Single(academic.Calls)[0]);
        }
    }
}
