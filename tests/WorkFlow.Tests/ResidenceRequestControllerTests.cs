using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.ApiVacationBalanceModel;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// The form of a new residence request opens for an employee who has no track for it, with no track filled in.
    /// </summary>
    public class ResidenceRequestControllerTests
    {
        [Fact]
        public async Task TheNewRequestFormOpensForAnEmployeeWithNoTrack()
        {
            var api = new ConslidatedPurchasesRequestTests.Api(typeof(IApiWorkFlowService));
            api.Responses["GetOtherEmployeeTrackFromOtherEmp"] = new ApiEmployeeTrackWithExtraDetailModel();
            var controller = RequisitionFormRequestSignatureControllerTests.SignedIn(new ResidenceRequestController((IApiWorkFlowService)api.GetTransparentProxy()));

            var result = await controller.SaveOther(null, 1);

            var model = (ApiMasterRequestsModel)((PartialViewResult)result).Model;
            Assert.Equal(7, model.EmployeeCode);
            Assert.Equal(0, model.TrackCode);
            HttpContext.Current = null;
        }
    }
}
