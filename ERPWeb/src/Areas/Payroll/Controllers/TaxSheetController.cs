/*
 * Serves the tax sheet screen over the payroll API. Each action calls the injected
 * IApiPayrollService and turns the reply into a view, a partial view or JSON. Index also checks
 * privilege 25051 through CheckAuthorization and loads the tax sheet list into
 * ViewBag.SheetTemplate, and TaxSheet_Read pages the grid. The GET Save prepares the form, and the
 * POST Save and Delete write changes, replying with JSON whose Res flag marks success.
 * GetTaxSheets and GetTaxSheetTemplateByTemplate return lists as JSON for lookups.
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
    public class TaxSheetController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiPayrollService _apiPayrollService;
        public TaxSheetController(IApiPayrollService apiPersonlaService)
        {
            _apiPayrollService = apiPersonlaService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25051 })]
        public async Task<ActionResult> Index()
        {
            // When CheckAuthorization(25051) returns false, the UnAuthorized view is rendered and
            // no API call is made.
            if (!CheckAuthorization(25051))
            {
                return View(UnAuthorized);
            }

            // The same list call that GetTaxSheets uses fills ViewBag.SheetTemplate for the page.
            var googleCalendarResponse = await _apiPayrollService.GetTaxSheetList();
            ViewBag.SheetTemplate = googleCalendarResponse.Response;
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25051 })]
        public async Task<ActionResult> TaxSheet_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The grid's paging is copied onto the search model first, since only the model is
            // sent to the API.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiPayrollService.TaxSheet_Read(searchModel);
            var result = response.Response;
            // A null Response becomes an empty result so the grid binds zero rows.
            if (result == null) result = new PagingResult<TaxSheetModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25052, 25053 })]
        public async Task<ActionResult> Save(int? id)
        {
            // No id gives an empty form prefilled with the next serial. An id loads that tax
            // sheet, and an API failure returns its message and status code in place of the form.
            if (!id.HasValue)
            {
                var response = await _apiPayrollService.GetNextSerialTaxSheet();
                return PartialView(new TaxSheetModel
                {
                    Serial = response.Response.ToString()
                });
            }
            var apiResult = await _apiPayrollService.GetTaxSheet(id);
            if (!apiResult.IsSucceded)
                return ResponseFailedMessage<Models.Base.Resources.CommonRes>(apiResult.Message, apiResult.StatusCode);
            return PartialView(apiResult.Response);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25055 })]
        public async Task<ActionResult> Save(TaxSheetModel model)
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

                WebApiResponse<TaxSheetModel> apiResult;
                // Example: a posted TaxSheetCode of 2 goes to EditTaxSheet(model, 2), while a null
                // code goes to AddTaxSheet.
                if (model.TaxSheetCode != null)
                {
                    apiResult = await _apiPayrollService.EditTaxSheet(model, model.TaxSheetCode);
                }
                else
                {
                    apiResult = await _apiPayrollService.AddTaxSheet(model);
                }

                // Only "priorityExist" is answered with a resource message under Message; other
                // failures use ResponseFailedMessage.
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
                // Logs any exception from validation or the API calls, after which execution falls
                // through to the general error reply.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Tax Sheet  Error");
            }
            return Json(new
            {
                Res = false,
                ErrorMessage = ValidationMessageRes.GeneralError
            });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 25054 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed removal passes the API's message and status code to
                // ResponseFailedMessage.
                var apiResult = await _apiPayrollService.RemoveTaxSheet(id);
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
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Tax Sheet   Error");
            }
            return Json(new
            {
                Res = false,
                ErrorMessage = ValidationMessageRes.GeneralError
            });
        }
        /// <summary>
        /// The browser may reuse this JSON for up to 60 seconds, so a sheet just saved or deleted
        /// may not appear in its lookups until then.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetTaxSheets()
        {
            var googleCalendarResponse = await _apiPayrollService.GetTaxSheetList();
            var result = googleCalendarResponse.Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Forwards the template code to the API and returns whatever list it sends back as JSON.
        /// Unlike GetTaxSheets it is not cached, so each call reaches the API.
        /// </summary>
        public async Task<JsonResult> GetTaxSheetTemplateByTemplate(int taxSheetTemplateCode)
        {
            var googleCalendarResponse = await _apiPayrollService.GetTaxSheetTemplateByTemplate(taxSheetTemplateCode);
            var result = googleCalendarResponse.Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

    }
}
