/*
 * Serves the marital status screen over the payroll API. Every action forwards to the injected
 * IApiPayrollService and turns its reply into a view, a partial view or JSON. Index renders the
 * page and MaritalStatus_Read fills its paged grid. The GET Save builds the add or edit form, and
 * the POST Save and Delete write changes, answering with JSON whose Res flag marks success.
 * GetMaritalStatuss returns the whole list for lookups.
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
    public class MaritalStatusController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiPayrollService _apiPayrollService;
        public MaritalStatusController(IApiPayrollService apiPersonlaService)
        {
            _apiPayrollService = apiPersonlaService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25027 })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25027 })]
        public async Task<ActionResult> MaritalStatus_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The grid's page, sort and filter settings must be copied onto the search model
            // first, because the model is all that is sent to the API.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiPayrollService.MaritalStatus_Read(searchModel);
            var result = response.Response;
            // A failed or empty reply leaves Response null; an empty paging result lets the grid
            // show no rows instead of receiving null.
            if (result == null) result = new PagingResult<MaritalStatusModel>();
            // AllowGet is needed because MVC refuses to return JSON to GET requests by default.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25028, 25029 })]
        public async Task<ActionResult> Save(byte? id)
        {
            // No id means a new record, so the form is prefilled with the next serial from the
            // API. With an id the record is loaded, and an API failure returns its message and
            // status code instead of the form.
            if (!id.HasValue)
            {
                var response = await _apiPayrollService.GetNextSerialMaritalStatus();
                return PartialView(new MaritalStatusModel
                {
                    Serial = response.Response.ToString()
                });
            }
            var apiResult = await _apiPayrollService.GetMaritalStatus(id);
            if (!apiResult.IsSucceded)
                return ResponseFailedMessage<Models.Base.Resources.CommonRes>(apiResult.Message, apiResult.StatusCode);
            return PartialView(apiResult.Response);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25031 })]
        public async Task<ActionResult> Save(MaritalStatusModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new
                    {
                        Res = false,
                        ErrorMessage = GetModelError()
                    });
                }
                var result = GetClientDateTime(System.DateTime.UtcNow);

                WebApiResponse<MaritalStatusModel> apiResult;
                // The key picks the operation: a model posted with MaritalCode 3 goes to
                // EditMaritalStatus(model, 3), while one posted without a code goes to
                // AddMaritalStatus.
                if (model.MaritalCode != null)
                {
                    apiResult = await _apiPayrollService.EditMaritalStatus(model, model.MaritalCode);
                }
                else
                {
                    apiResult = await _apiPayrollService.AddMaritalStatus(model);
                }

                // A "priorityExist" failure gets its text from the common resources under Message.
                // Other failures go through ResponseFailedMessage instead.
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
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Marital Status  Error");
            }
            // Reached only after an exception was caught and logged, because every path inside the
            // try returns.
            return Json(new
            {
                Res = false,
                ErrorMessage = ValidationMessageRes.GeneralError
            });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25030 })]
        public async Task<ActionResult> Delete(byte id)
        {
            try
            {
                var apiResult = await _apiPayrollService.RemoveMaritalStatus(id);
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
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Marital Status   Error");
            }
            return Json(new
            {
                Res = false,
                ErrorMessage = ValidationMessageRes.GeneralError
            });
        }
        /// <summary>
        /// The browser may reuse this JSON for up to 500 seconds, so changes made through Save or
        /// Delete may not show in that browser's lookups until then.
        /// </summary>
        [OutputCache(Duration = 500, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetMaritalStatuss()
        {
            var googleCalendarResponse = await _apiPayrollService.GetMaritalStatusList();
            var result = googleCalendarResponse.Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
