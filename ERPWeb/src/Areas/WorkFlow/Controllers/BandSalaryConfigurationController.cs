/*
 * Serves the band salary configuration screen through the injected workflow service. Index returns
 * the view. The read action fetches rows for a quick-search model and pages them for a Kendo grid.
 * Save posts the edited list back and turns the service response into a JSON object with success
 * and message fields.
 */
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    using BLL.Base;
    using ERPWeb.Controllers;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Models.Base.Resources;
    using Models.Common;
    using DALTATOWeb.Helper;
    using global::Models.WorkFlow.ApiDto;
    using BasisModel = global::Models.Payroll.BasicData.BasisModel;


    public class BandSalaryConfigurationController : WorkFlowBaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public BandSalaryConfigurationController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 1382 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        
        public async Task<ActionResult> BandSalaryConfiguration_Read([DataSourceRequest] DataSourceRequest request, BasisQuickSearchModel search)
        {
            var post1 = await _apiWorkFlowService.BasisConfiguration_Read(search);
            List<BasisModel> dataList = post1.Response;
            // A null Response becomes an empty list, so ToDataSourceResult still gets a list and
            // the grid receives an empty result.
            if (dataList == null)
                dataList = new List<BasisModel>();

            return Json(dataList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        

        #region Save Bulk
        [Audit]
        [HttpPost]

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 1383 })]
        [JsonFilter(Param = "bandCodeList", JsonDataType = typeof(List<BasisModel>))]
        public async Task<ActionResult> Save(List<BasisModel> bandCodeList)
        {
            try
            {

                var response = await _apiWorkFlowService.EditListBandSalaryConfiguration(bandCodeList);
                // The "priorityExist" failure has its message looked up as a CommonRes resource
                // key and returned as is. Other failures go through ResponseFailedMessage along
                // with the status code.
                if(!response.IsSucceded && response.Message == "priorityExist")
                {
                    return Json(new { success = false, message = ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);
                }
                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so control falls through to the
                // general error JSON below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DbException, "Save Basis  Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion
    }
}
