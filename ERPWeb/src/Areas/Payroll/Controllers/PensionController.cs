/*
 * Serves the pension screen over the payroll API. Each action calls the injected
 * IApiPayrollService and shapes the reply into a view, a partial view or JSON. Index also loads
 * the basis list into ViewBag for the page, and Pension_Read pages the grid. The GET Save prepares
 * the add or edit form, and the POST Save and Delete write changes, replying with JSON whose Res
 * flag marks success. GetPensions returns the whole list for lookups.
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
    public class PensionController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiPayrollService _apiPayrollService;
        public PensionController(IApiPayrollService apiPersonlaService)
        {
            _apiPayrollService = apiPersonlaService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25045 })]
        public async Task<ActionResult> Index()
        {
            // The basis list travels to the view through ViewBag.Basis; if the API reply carries
            // no data, the view receives null there.
            var googleCalendarResponse = await _apiPayrollService.GetBasisList();
            ViewBag.Basis = googleCalendarResponse.Response;
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25045})]
        public async Task<ActionResult> Pension_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Done before the call because the search model is the only thing the API sees, so the
            // grid's paging must travel on it.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiPayrollService.Pension_Read(searchModel);
            var result = response.Response;
            // Keeps a null Response from reaching the grid, which gets an empty result instead.
            if (result == null) result = new PagingResult<PensionModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25046, 25047 })]
        public async Task<ActionResult> Save(int? id)
        {
            // A missing id opens an empty form carrying the next serial from the API. A present id
            // loads that pension, and an API failure returns its message and status code instead
            // of the form.
            if (!id.HasValue)
            {
                var response = await _apiPayrollService.GetNextSerialPension();
                return PartialView(new PensionModel
                {
                    Serial = response.Response.ToString()
                });
            }
            var apiResult = await _apiPayrollService.GetPension(id);
            if (!apiResult.IsSucceded)
                return ResponseFailedMessage<Models.Base.Resources.CommonRes>(apiResult.Message, apiResult.StatusCode);
            return PartialView(apiResult.Response);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25049 })]
        public async Task<ActionResult> Save(PensionModel model)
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

                WebApiResponse<PensionModel> apiResult;
                // Example: PensionCode 7 on the posted model leads to EditPension(model, 7), while
                // a null code leads to AddPension.
                if (model.PensionCode != null)
                {
                    apiResult = await _apiPayrollService.EditPension(model, model.PensionCode);
                }
                else
                {
                    apiResult = await _apiPayrollService.AddPension(model);
                }

                // "priorityExist" is the one failure answered with a resource message under
                // Message; others go through ResponseFailedMessage with the API's status code.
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
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Pension  Error");
            }
            // Only reached after an exception was caught and logged, because each path inside the
            // try returns.
            return Json(new
            {
                Res = false,
                ErrorMessage = ValidationMessageRes.GeneralError
            });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25048 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // On failure the API's message and status code are passed to
                // ResponseFailedMessage; a thrown exception ends in the general error reply.
                var apiResult = await _apiPayrollService.RemovePension(id);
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
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Pension   Error");
            }
            return Json(new
            {
                Res = false,
                ErrorMessage = ValidationMessageRes.GeneralError
            });
        }
        /// <summary>
        /// Cached by the browser for up to 60 seconds, so a pension just saved or deleted may not
        /// appear in its lookups until then.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPensions()
        {
            var googleCalendarResponse = await _apiPayrollService.GetPensionList();
            var result = googleCalendarResponse.Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
