/*
 * Backs the actual-cost type maintenance screens and three lookup endpoints that return types as
 * code/name pairs. Grid reads pass a QuickSearchModel whose PagingRequest is built from the Kendo
 * request, GET Save returns a blank or fetched model as a partial view, and POST Save stamps audit
 * data through CreateModifyModel.FillAuditProperty before adding or editing. The lookup actions
 * share one shape: call the service, stop with ResponseFailedMessage on failure, then project each
 * type into a LookupModel whose name follows the current language. All calls go through the
 * injected IApiBudgetService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using BLL.Base;
using MODELS = Models.Budget;
using Models.Budget;
using Models.Base;
using Models.Base.Resources;
using Models.Budget.Resources;
using DALTATOArchitectureBase.Paging;
using Kendo.Mvc.UI;
using DALTATO.Integration.Dto;
using Models.Recruitment.Resources;

namespace ERPWeb.Areas.Budget.Controllers
{
    public class BudgetActualCostTypeController : BaseController
    {
        private readonly IApiBudgetService _apiBudgetService;
        public BudgetActualCostTypeController(IApiBudgetService apiBudgetService)
        {
            this._apiBudgetService = apiBudgetService;
        }

        #region Views
        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetActualCostTypeSearch })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        #endregion

        #region Actions
        /// <summary>
        /// The Kendo request becomes the search model's PagingRequest so the service does the
        /// paging, and its PagingResult is turned back into a DataSourceResult for the grid.
        /// </summary>
        public async Task<ActionResult> BudgetActualCostType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            PagingResult<MODELS.BudgetActualCostTypeModel> result;

            WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<MODELS.BudgetActualCostTypeModel>> response;

            response = await _apiBudgetService.GetBudgetActualCostType_Read(search);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<BudgetActualCostTypeRes>(response.Message, response.StatusCode);
            }

            result = response.Response;

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetActualCostTypeModify, (int)SecurityPrivilege.BudgetActualCostTypeView })]
        public async Task<ActionResult> Save(int? id)
        {
            // A null id shows an empty model with no service call; any other id loads the stored
            // type first.
            if (id is null)
            {
                MODELS.BudgetActualCostTypeModel result = new();

                return PartialView(result);
            }
            else
            {
                WebApiResponse<MODELS.BudgetActualCostTypeModel> response;
                // A failed fetch stops here, answering with the service's message and status code
                // instead of a view.
                response = await _apiBudgetService.GetBudgetActualCostType(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<BudgetActualCostTypeRes>(response.Message, response.StatusCode);
                }

                return PartialView(response.Response);
            }
        }

        [HttpPost]
        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetActualCostTypeModify })]
        public async Task<ActionResult> Save(MODELS.BudgetActualCostTypeModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                // Audit time is the client-local equivalent of the current UTC time, stamped in
                // both Gregorian and Hijri form.
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<MODELS.BudgetActualCostTypeModel> response;

                // A set type code edits the record under that code with FillOptions.Edit audit
                // values; a null code adds it with FillOptions.Create values. In both cases the
                // model's Audit is replaced by what FillAuditProperty returns before the service
                // call.
                if (model.BudgetActualCostTypeCode != null)
                {
                    // Edit
                    #region Set Audit
                    model.Audit = CreateModifyModel.FillAuditProperty(clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentUser.UserCode, CreateModifyModel.FillOptions.Edit);
                    #endregion
                    response = await _apiBudgetService.EditBudgetActualCostType(model, model.BudgetActualCostTypeCode);
                }
                else
                {
                    // Add
                    #region Set Audit
                    model.Audit = CreateModifyModel.FillAuditProperty(clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentUser.UserCode, CreateModifyModel.FillOptions.Create);
                    #endregion
                    response = await _apiBudgetService.AddBudgetActualCostType(model);
                }

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<BudgetActualCostTypeRes>(response.Message, response.StatusCode);
                }


            }
            catch (Exception ex)
            {
                // Exceptions from validation, auditing or the service are logged in full, and the
                // client gets only the generic error text.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP_WEB, "Save Budget Actual Cost Type Error");
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
        }

        [HttpPost]
        [DALTATOPermissionActionAttribute(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilege.BudgetActualCostTypeDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> response;

                // Only IsSucceded is checked; the bool payload of the response is not read.
                response = await _apiBudgetService.RemoveBudgetActualCostType(id);

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<BudgetActualCostTypeRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP_WEB, "Delete Budget Actual Cost Type Error");
                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }

            // A successful delete answers with the DeleteSuccess message.
            return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
        }

        /// <summary>
        /// Projects each type from the service into a LookupModel: a null code becomes 0 through
        /// GetValueOrDefault, and the name is Arabic_Name when the current language is Arabic and
        /// Name otherwise.
        /// </summary>
        public async Task<ActionResult> GetCostTypes()
        {
            WebApiResponse<IList<MODELS.BudgetActualCostTypeModel>> result;
            result = await _apiBudgetService.GetBudgetActualCostType();
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
            }

            var response = result.Response.Select(p => new LookupModel()
            {
                LookupCode = p.BudgetActualCostTypeCode.GetValueOrDefault(),
                LookupName = CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name
            }).ToList();

            return Json(response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same projection as GetCostTypes, but the list comes from the service query for types not
        /// assigned to the given budget item code.
        /// </summary>
        public async Task<ActionResult> GetCostTypesNotAssignedToBudgetItems(int budgetItemCode)
        {
            WebApiResponse<IList<MODELS.BudgetActualCostTypeModel>> result;
            result = await _apiBudgetService.GetCostTypesNotAssignedToBudgetItems(budgetItemCode);
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
            }

            var response = result.Response.Select(p => new LookupModel()
            {
                LookupCode = p.BudgetActualCostTypeCode.GetValueOrDefault(),
                LookupName = CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name
            }).ToList();

            return Json(response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Takes the same budgetItemCode as GetCostTypesNotAssignedToBudgetItems and differs from
        /// it only in the service method that supplies the list.
        /// </summary>
        public async Task<ActionResult> GetCostTypesAssignedToBudgetItems(int budgetItemCode)
        {
            WebApiResponse<IList<MODELS.BudgetActualCostTypeModel>> result;
            result = await _apiBudgetService.GetCostTypesAssignedToBudgetItems(budgetItemCode);
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);
            }

            var response = result.Response.Select(p => new LookupModel()
            {
                LookupCode = p.BudgetActualCostTypeCode.GetValueOrDefault(),
                LookupName = CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name
            }).ToList();

            return Json(response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
