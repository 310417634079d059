/*
 * Serves the bonus-gift screens of the payroll area: a grid read, a form load, a save, a delete
 * and a list. Every action except Index calls the IApiPayrollService passed to the constructor.
 * Index, both Save actions and Delete check a numeric privilege in code as well as through the
 * DALTATOPermissionAction attribute, and return the UnAuthorized view when it is missing. The grid
 * read converts Kendo's request into a paging request and the paged result back. The form load
 * either fetches the next serial or loads a record by id, and the post adds or edits depending on
 * BonusGiftCode.
 */
using BLL.Base;
using ERPWeb.Areas.Payroll.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Payroll;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Payroll.Controllers
{

    public class BonusGiftController : BaseController
    {
        /// <summary>
        /// Payroll API client set once by the constructor; each data action goes through it.
        /// </summary>
        private readonly IApiPayrollService _apiPayrollService;

        public BonusGiftController(IApiPayrollService apiPersonlaService)
        {
            _apiPayrollService = apiPersonlaService;
        }


        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25015 })]
        public ActionResult Index()
        {
            if (!CheckAuthorization(25015))
                return View(UnAuthorized);

            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25015 })]
        public async Task<ActionResult> BonusGift_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Kendo's page, sort and filter state is copied into the search model so that the API
            // does the paging; the model is changed in place before it is sent.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = (await _apiPayrollService.BonusGift_Read(searchModel)).Response;
            // A null API result becomes an empty paged result, so the grid receives an empty data
            // set rather than null.
            if (result == null) result = new DALTATOArchitectureBase.Paging.PagingResult<BonusGiftModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25016, 25017 })]
        public async Task<ActionResult> Save(int? id)
        {

            // Loading an existing record (id given) needs privilege 25016 and a new one needs
            // 25017; the attribute admits either, so this check narrows it to the case at hand.
            if (!CommonHelper.CheckAuthorization(id.HasValue ? 25016 : 25017))
                return View(UnAuthorized);


            // For a new record the form is prefilled only with the next serial from the API,
            // turned into a string.
            if (!id.HasValue)
            {
                var result = (await _apiPayrollService.GetNextSerialBonusGift()).Response;
                var model = new BonusGiftModel();
                model.Serial = result.ToString();
                return PartialView(model);
            }


            var response = await _apiPayrollService.GetBonusGift(id);
            // On a failed load the API's message and status code are returned instead of the form.
            if (!response.IsSucceded)
                return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);


            var bonusGift = response.Response;

            return PartialView(bonusGift);
        }

        // Saves a new or edited BonusGift.
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25019 })]
        public async Task<ActionResult> Save(BonusGiftModel model)
        {
            if (!CommonHelper.CheckAuthorization(25019))
                return View(UnAuthorized);

            try
            {
                // Validation errors return as JSON with Result false, so the client can show them
                // without reloading the page.
                if (!ModelState.IsValid)
                    return Json(new { Result = false, Message = GetModelError() });

                var dateTime = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<BonusGiftModel> response;
                // A non-null BonusGiftCode means the record already exists and is edited; null
                // means a new record is added.
                if (model.BonusGiftCode != null) //Edit
                {
                    response = await _apiPayrollService.EditBonusGift(model, model.BonusGiftCode);
                }
                else
                {
                    response = await _apiPayrollService.AddBonusGift(model);
                }
                // The "priorityExist" message is looked up in the CommonRes resources and returned
                // as a JSON result; any other failure goes through ResponseFailedMessage with the
                // API status code.
                if (!response.IsSucceded && response.Message == "priorityExist")
                    return Json(new { Result = false, Message = ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);

                return response.IsSucceded ? Json(new { Result = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the general error JSON
                // below, so the client still receives a Result and Message object.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.APPLICATION, "Save BonusGift  Error");
            }
            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }


        /// Deletes a specific BonusGift.
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25018 })]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CommonHelper.CheckAuthorization(25018))
                return View(UnAuthorized);

            try
            {
                var response = await _apiPayrollService.RemoveBonusGift(id);
                // Success returns DeleteSuccess; an API failure passes its message and status code
                // on through ResponseFailedMessage.
                return response.IsSucceded ? Json(new { Result = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.APPLICATION, "Delete BonusGift   Error");
            }
            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may keep this list for 60 seconds, so changes made through Save or Delete
        /// can take up to a minute to show for callers of this action.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetBonusGifts()
        {
            var results = (await _apiPayrollService.GetBonusGiftList()).Response;
            return Json(results, JsonRequestBehavior.AllowGet);
        }
    }
}
