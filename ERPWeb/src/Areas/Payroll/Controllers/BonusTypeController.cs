/*
 * Manages bonus types for the payroll area: it serves the index page, feeds a paged Kendo grid,
 * shows an add or edit form, saves and deletes records, and returns a lookup list. Each action
 * forwards to the injected payroll API service and turns its response into JSON or a partial view.
 * Access is gated by privilege ids on each action. The GET Save builds the form that the POST Save
 * later receives.
 */
using Models.Base;
using Models.Payroll;
using System;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.BasicData.Resources;
using ERPWeb.Areas.Payroll.IServices;
using System.Threading.Tasks;
using DALTATO.Integration.Dto;
using BLL.Base;


namespace ERPWeb.Areas.Payroll.Controllers
{
    public class BonusTypeController : BaseController
    {
        private readonly IApiPayrollService _apiPayrollService;

        public BonusTypeController(IApiPayrollService apiPersonlaService)
        {
            _apiPayrollService = apiPersonlaService;
        }



        // GET: BonusType
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25009 })]

        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25009 })]
        public async Task<ActionResult> BonusType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The grid's page, size and sort settings are converted into the service's paging
            // request before the call.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = (await _apiPayrollService.BonusType_Read(searchModel)).Response;
            // A null payload becomes an empty paging result, so the grid shows zero rows instead
            // of receiving null.
            if (result == null) result = new DALTATOArchitectureBase.Paging.PagingResult<BonusTypeModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25010, 25011 })]
        public async Task<ActionResult> Save(int? id)
        {

            // Without an id the form is for a new record, pre-filled with the next serial from the
            // service.
            if (!id.HasValue)
            {
                var result = (await _apiPayrollService.GetNextSerialBonusType()).Response;
                var model = new BonusTypeModel();
                model.Serial = result.ToString();
                return PartialView(model);
            }


            var response = await _apiPayrollService.GetBonusType(id);
            // If the lookup fails, the service's message and status code are returned instead of
            // the form.
            if (!response.IsSucceded)
                return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);


            var bonusType = response.Response;

            return PartialView(bonusType);
        }

        // Saves a new or edited BonusType.
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25019 })]
        public async Task<ActionResult> Save(BonusTypeModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                    return Json(new { Result = false, Message = GetModelError() });

                var dateTime = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<BonusTypeModel> response;
                // A non-null BonusTypeCode means an existing record, so it is edited; a null code
                // adds a new one.
                if (model.BonusTypeCode != null) //Edit
                {
                    response = await _apiPayrollService.EditBonusType(model, model.BonusTypeCode);
                }
                else
                {
                    response = await _apiPayrollService.AddBonusType(model);
                }
                // A "priorityExist" failure is turned into a localized CommonRes message with
                // Result false. Other failures go to ResponseFailedMessage.
                if (!response.IsSucceded && response.Message == "priorityExist")
                    return Json(new { Result = false, Message = ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);

                return response.IsSucceded ? Json(new { Result = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and control falls through to the general error JSON below,
                // so the client always gets a Result/Message object.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.APPLICATION, "Save BonusType  Error");
            }
            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }


        /// Deletes a specific BonusType.
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25012 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A successful delete returns DeleteSuccess. A failure returns the service's
                // message and status code.
                var response = await _apiPayrollService.RemoveBonusType(id);
                return response.IsSucceded ? Json(new { Result = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.APPLICATION, "Delete BonusType   Error");
            }
            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Cached on the client for 60 seconds, so repeat calls within that window may not reach
        /// the service.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetBonusTypes()
        {
            var results = (await _apiPayrollService.GetBonusTypeList()).Response;
            return Json(results, JsonRequestBehavior.AllowGet);
        }
    }
}
