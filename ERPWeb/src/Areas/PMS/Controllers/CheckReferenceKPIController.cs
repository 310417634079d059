/*
 * Lists check-reference KPI rows for a grid, attaching each employee's image, and saves a posted
 * list of check-reference KPI entries, both through the injected performance-system service. The
 * read returns a Kendo data-source result, and the save returns a JSON object with isSucceeded and
 * Msg.
 */
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.PMS.PerformanceSystem;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.Base;
using System;
using Models.Base.Resources;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class CheckReferenceKPIController : BaseController
    {
        private readonly IApiPerformanceSystemService _apiService;
        public CheckReferenceKPIController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26116 })]
        [HttpGet]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> CheckReferenceKPI_Read([DataSourceRequest] DataSourceRequest request, int? appraisalSettingCode)
        {

            // appraisalSettingCode is nullable and is passed on unchanged, including when it is
            // null.
            List<CheckReferenceKPIGridModel> result = (await _apiService.CheckReferenceKPI_Read(appraisalSettingCode)).Response;
            if (result == null)
            {
                result = new List<CheckReferenceKPIGridModel>();
            }
            if(result != null)
            {
                // GetEmployeeImage is awaited once per row, one after another, so a grid of 50
                // employees makes 50 calls before the JSON is built. UserImage must be set here
                // because serialisation follows immediately.
                foreach (CheckReferenceKPIGridModel item in result)
                {
                    item.UserImage = await GetEmployeeImage(item.EmployeeCode);
                }
            }

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26117 })]
        [JsonFilter(Param = "checkReferenceKPIList", JsonDataType = typeof(List<CheckReferenceKPIAddModel>))]
        [HttpPost]
        public async Task<ActionResult> SaveAppraisalGoalObjectiveKPI(List<CheckReferenceKPIAddModel> checkReferenceKPIList)
        {
            try
            {
                var response = await _apiService.SaveACheckReferenceKPI(checkReferenceKPIList);
                // No ModelState check runs here; the whole list goes to the service in one call,
                // and its success or failure message is returned.
                return response.IsSucceded ? Json(new { isSucceeded = true, Msg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged and the action falls through to the general-error JSON.
                WriteLog(ex.ToString(), LogCategory.Exception, "SaveA Check Reference KPI Error");
            }
            return Json(new { isSucceeded = false, Msg = ValidationMessageRes.GeneralError });
        }
    }
}
