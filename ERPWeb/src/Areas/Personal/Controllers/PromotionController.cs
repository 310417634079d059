/*
 * Serves the promotion screens: a list page, a grid read, form and details loads, a save post, a
 * delete post and helper lookups, backed by the personal and payroll API services. Old salary
 * details for the promotion being worked on are kept in TempData, so that a later grid read of
 * them can return what an earlier request loaded. The form load, the details load and the
 * new-promotion lookup each reset or refill that list, so one of them must run before the salary
 * detail grid reads it. The form and details loads also put the currency list in ViewBag. Save
 * chooses edit or add by the promotion code, and save and delete log any exception and return the
 * general error.
 */
using Models.Security;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Areas.Payroll.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.Personal.PersonalApi;
using Models.DALTATOWebClients;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;
using Models.Payroll;
using Models.BasicData.Resources;
using Models.Base;
using NodaTime;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class PromotionController : BaseController
    {
        private readonly IApiPersonalService _apiPersonlaService;
        /// <summary>
        /// Used in this controller only to fetch the currency list.
        /// </summary>
        private readonly IApiPayrollService _apiPayrollService;

        //salary detail olds to change department
        private List<SalaryDetailOldModel> SalaryDetailOldsList
        {
            get
            {
                // Peek reads the entry without marking it for removal, so the list survives
                // repeated grid reads across requests; a missing entry yields a new empty list.
                return (List<SalaryDetailOldModel>)(TempData.Peek("SalaryDetailOldsList") ?? new List<SalaryDetailOldModel>());
            }
            // Stores the list itself in TempData, so the getter returns whatever list was last
            // assigned.
            set { TempData["SalaryDetailOldsList"] = value; }
        }

        public PromotionController(IApiPersonalService apiPersonlaService, IApiPayrollService apiPayrollService)
        {
            _apiPersonlaService = apiPersonlaService;
            _apiPayrollService = apiPayrollService;
        }


        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PromotionShowList })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion


        #region Get

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PromotionShowList })]
        public async Task<ActionResult> Promotion_Read([DataSourceRequest] DataSourceRequest request, PromotionSearchModel searchModel)
        {
            // The service gets only the search model, so the grid's paging request is put on it
            // first.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiPersonlaService.Promotion_Read(searchModel);
            // A missing payload becomes an empty page instead of null.
            var result = response.Response ?? new PagingResult<PromotionModel>();
            // This conversion is given the grid request as well as the result.
            return Json(ConvertPagingResultToDataSourceResult(result, request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PromotionAdd,(int)SecurityPrivilegeEnum.PromotionEdit,(int)SecurityPrivilegeEnum.PromotionShowList })]
        public async Task<ActionResult> Save(int? id)
        {
            //clear list 
            SalaryDetailOldsList = new List<SalaryDetailOldModel>();

            //get currency list
            var currencyResponse = await _apiPayrollService.GetCurrencyList();

            // Currencies are loaded before the id check, so both new and existing forms get them.
            ViewBag.Currencies = currencyResponse.Response;

            if (!id.HasValue)
            {
                // A new record gets an empty model, and the salary detail list stays empty from
                // the reset above.
                return View(new PromotionModel());
            }

            var response = await _apiPersonlaService.GetPromotion(id.Value);
            ///fill list
            SalaryDetailOldsList = response.IsSucceded ? response.Response.SalaryDetailOlds.ToList() : new List<SalaryDetailOldModel>();
            // A failed load returns the failure message instead of the view.
            return !response.IsSucceded ? ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode) : View(response.Response);

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PromotionShowList })]
        public async Task<ActionResult> Details(int? id)
        {
            //clear list 
            SalaryDetailOldsList = new List<SalaryDetailOldModel>();

            // Without an id there is nothing to show, so the user is sent back to the list page;
            // the salary list has already been cleared.
            if (!id.HasValue)
            {
                return RedirectToAction(nameof(Index));
            }

            //get currency list
            var currencyResponse = await _apiPayrollService.GetCurrencyList();

            ViewBag.Currencies = currencyResponse.Response;

            var response = await _apiPersonlaService.GetPromotion(id.Value);

            ///fill list
            SalaryDetailOldsList = response.IsSucceded ? response.Response.SalaryDetailOlds.ToList() : new List<SalaryDetailOldModel>();
            // On success the same promotion model used by the edit form is shown in the details
            // view.
            return !response.IsSucceded ? ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode) : View(response.Response);

        }


        #endregion

        #region Save 

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PromotionAdd, (int)SecurityPrivilegeEnum.PromotionEdit })]
        public async Task<ActionResult> Save(PromotionModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                    return Json(new { success = false, message = GetModelError() });

                WebApiResponse<PromotionModel> response;
                // A present PromotionCode means an update, and the code is also passed to
                // EditPromotion as its own argument; without it AddPromotion creates the record.
                if (model.PromotionCode.HasValue)
                    response = await _apiPersonlaService.EditPromotion(model, model.PromotionCode);
                else
                    response = await _apiPersonlaService.AddPromotion(model);

                return response.IsSucceded ? 
                    Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : 
                    ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }

            catch (Exception ex)
            {
                // The full exception text is logged, then control falls through to the general
                // error reply.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Controller, "Save Promotion Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion


        #region Delete
 
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.PromotionDelete })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {

                var response = await _apiPersonlaService.RemovePromotion(id);

                // Failure messages here are looked up in the OrganizationCategoryRes resources
                // rather than CommonRes.
                return response.IsSucceded ?
                    Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogCategory.Controller, "Delete Promotion Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion

        #region Helpers

        public async Task<ActionResult> GetPromotionForNew(int employeeCode)
        {
            // Fetches promotion data for the given employee for a new promotion form.
            var response = await _apiPersonlaService.GetPromotionForNew(employeeCode);
            ///fill list
            SalaryDetailOldsList = response.IsSucceded ? response.Response.SalaryDetailOlds.ToList() : new List<SalaryDetailOldModel>();
            // Success is returned as JSON with GET allowed, for a client-side request.
            return !response.IsSucceded ? ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode) : Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> CheckExistingOpenChangeDepartmentStatus(int employeeCode)
        {
            // Passes the employee code to the service and returns its reply as JSON on success, or
            // the failure message otherwise.
            var response = await _apiPersonlaService.CheckExistingOpenChangeDepartmentStatus(employeeCode);
            return !response.IsSucceded ? ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode) : Json(response.Response, JsonRequestBehavior.AllowGet);
        }


        public ActionResult SalaryDetailOlds_Read([DataSourceRequest] DataSourceRequest request)
        {
            if (SalaryDetailOldsList.Count == 0)
            {
                ///fill for show
                Json(new List<SalaryDetailOldModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            // ToDataSourceResult pages, sorts and filters the in-memory list for each grid
            // request; when no list is stored, the getter's new empty list gives an empty result.
            return Json(SalaryDetailOldsList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

    }
}
