/*
 * Serves the payroll group screen over the payroll API. Each action calls the injected
 * IApiPayrollService and turns the reply into a view, a partial view or JSON. The grid reads pages
 * through PayrollGroup_Read, the form is loaded by the GET Save and submitted to the POST Save,
 * and Delete removes a row. Writes always answer with JSON carrying a Res flag, and
 * GetPayrollGroups supplies the full list for lookups.
 */
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Payroll;
using DALTATOArchitectureBase.Paging;
using ERPWeb.Areas.Payroll.IServices;

using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.Payroll.Controllers
{
    public class PayrollGroupController : ERPWeb.Controllers.BaseController
    {
        /// <summary>
        /// Set once from dependency injection; it is the only state the actions share.
        /// </summary>
        private readonly IApiPayrollService _apiPayrollService;
        public PayrollGroupController(IApiPayrollService apiPersonlaService)
        {
            _apiPayrollService = apiPersonlaService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25033 })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25033 })]
        public async Task<ActionResult> PayrollGroup_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Paging must be copied from the Kendo request onto the search model before the call,
            // since only the model reaches the API.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiPayrollService.PayrollGroup_Read(searchModel);
            var result = response.Response;
            // A null Response is replaced with an empty result so the grid binds zero rows.
            if (result == null) result = new PagingResult<PayrollGroupModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25034, 25035 })]
        public async Task<ActionResult> Save(int? id)
        {
            if (!id.HasValue)
            {
                var response = await _apiPayrollService.GetNextSerialPayrollGroup();
                return PartialView(new PayrollGroupModel
                {
                    Serial = response.Response.ToString()
                });
            }
            var apiResult = await _apiPayrollService.GetPayrollGroup(id);
            if (!apiResult.IsSucceded)
                return ResponseFailedMessage<Models.Base.Resources.CommonRes>(apiResult.Message, apiResult.StatusCode);
            return PartialView(apiResult.Response);
        }
        /// <summary>
        /// Answers with JSON in every case, so the client reads success and failure the same way.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25037 })]
        public async Task<ActionResult> Save(PayrollGroupModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    // Invalid input returns here before any API call, with GetModelError supplying
                    // the text.
                    return Json(new
                    {
                        Res = false,
                        ErrorMessage = GetModelError()
                    });
                }
                var result = GetClientDateTime(System.DateTime.UtcNow);

                WebApiResponse<PayrollGroupModel> apiResult;
                // A model posted with PayrollGroupCode 5 is edited through EditPayrollGroup(model,
                // 5); a model posted without a code is added.
                if (model.PayrollGroupCode != null)
                {
                    apiResult = await _apiPayrollService.EditPayrollGroup(model, model.PayrollGroupCode);
                }
                else
                {
                    apiResult = await _apiPayrollService.AddPayrollGroup(model);
                }

                // Only the "priorityExist" failure is answered with a resource message under
                // Message; other failures use ResponseFailedMessage.
                if (!apiResult.IsSucceded && apiResult.Message == "priorityExist")
                {
                    return Json(new
                    {
                        Res = false,
                        Message = ResourceMessage<Models.Base.Resources.CommonRes>(apiResult.Message),
                    }, JsonRequestBehavior.AllowGet);
                }
                return apiResult.IsSucceded
                ? Json(new
                {
                    Res = true,
                    SuccessMessage = ValidationMessageRes.SaveSuccess
                })
                : ResponseFailedMessage<Models.Base.Resources.CommonRes>(apiResult.Message, apiResult.StatusCode);
            }
            catch (System.Exception ex)
            {
                // Any exception from the API calls is logged here, and execution then falls
                // through to the general error reply.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Payroll Group  Error");
            }
            return Json(new
            {
                Res = false,
                ErrorMessage = ValidationMessageRes.GeneralError
            });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25036 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed removal returns the API's message and status code, while a thrown
                // exception ends in the general error reply below.
                var apiResult = await _apiPayrollService.RemovePayrollGroup(id);
                return apiResult.IsSucceded
                    ? Json(new
                    {
                        Res = true,
                        SuccessMessage = ValidationMessageRes.DeleteSuccess
                    })
                    : ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(apiResult.Message, apiResult.StatusCode);
            }
            catch (System.Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Payroll Group   Error");
            }
            return Json(new
            {
                Res = false,
                ErrorMessage = ValidationMessageRes.GeneralError
            });
        }
        /// <summary>
        /// The browser may reuse this JSON for up to 60 seconds, so a group just saved or deleted
        /// may not appear in its lookups until then.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPayrollGroups()
        {
            var googleCalendarResponse = await _apiPayrollService.GetPayrollGroupList();
            var result = googleCalendarResponse.Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
