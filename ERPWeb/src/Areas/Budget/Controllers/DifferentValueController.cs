/*
 * Backs the grid and edit form for the different-value records under one budget item, plus a
 * lookup of the months allowed for them. Index gives the item code to the partial, and
 * DifferentValue_Read feeds the grid. The GET Save opens the form, the POST Save adds or edits a
 * record, and Delete removes one, all through the injected budget API service.
 * GetValidMonthsListForDifferentValue narrows the standard month list to the codes the API reports
 * as valid for the given items.
 */
#region Using
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Budget;
using Models.Budget.Resources;
using Models.Logging;
using Models.Personal;
using Models.Base.Resources;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
using DALTATO.Integration.Interface;
using System.Collections.Generic;
#endregion

namespace ERPWeb.Areas.Budget.Controllers
{
    public class DifferentValueController : BaseController
    {
        #region Constructors
        private readonly IApiBudgetService _apiBudgetService;
        public DifferentValueController(
            IApiBudgetService apiBudgetService)
        {
            _apiBudgetService = apiBudgetService;
        }
        #endregion Constructors

        #region Methods
        [Audit]
        public ActionResult Index(int? budgetItemCode)
        {
            // A missing item code becomes 0, so the view's model is always an int.
            return PartialView("_Index", budgetItemCode ?? 0);
        }

        public async Task<ActionResult> DifferentValue_Read([DataSourceRequest] DataSourceRequest request, int? budgetItemCode)
        {
            var result = await _apiBudgetService.GetDifferentValues(budgetItemCode ?? 0);
            if (!result.IsSucceded)
                return ResponseFailedMessage<BudgetItemRes>(result.Message, result.StatusCode);

            return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike the condition form, the API is called even for a new record: both nullable values
        /// are sent, nulls included, and the API supplies the model that the form opens on.
        /// </summary>
        public async Task<ActionResult> Save(int? id, int? budgetItemCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "id" , id },
                { "budgetItemCode" , budgetItemCode }
            };

            var result = await _apiBudgetService.GetDifferentValue(parameters);
            if (!result.IsSucceded)
                return ResponseFailedMessage<BudgetItemRes>(result.Message, result.StatusCode);

            return PartialView("_Save", result.Response);
        }

        [HttpPost]
        public async Task<ActionResult> Save(DifferentValueModel model)
        {
            try
            {
                if (!ModelState.IsValid) return Json(new { success = false, message = GetModelError() });
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<DifferentValueModel> result;
                // A non-null DifferentValueCode selects edit, passing the existing audit with the
                // Edit option; a null code builds a Create audit and adds the record.
                if (model.DifferentValueCode != null)
                {
                    model.Audit = CreateModifyModel.FillAuditProperty(clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentUser.UserCode, CreateModifyModel.FillOptions.Edit, model.Audit);
                    result = await _apiBudgetService.EditDifferentValue(model, model.DifferentValueCode.GetValueOrDefault());
                }
                else
                {
                    model.Audit = CreateModifyModel.FillAuditProperty(clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentUser.UserCode, CreateModifyModel.FillOptions.Create);
                    result = await _apiBudgetService.AddDifferentValue(model);
                }

                // Unlike the condition Save, no id is returned on success.
                if (result.IsSucceded)
                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });

                return ResponseFailedMessage<BudgetItemRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the method ends in the general-error
                // reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Budget Item Different Value Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiBudgetService.RemoveDifferentValue(id);
                if (!result.IsSucceded)
                    return ResponseFailedMessage<BudgetItemRes>(result.Message, result.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Budget Item Different Value Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The item codes arrive as one comma-separated string and are forwarded to the API
        /// unchanged.
        /// </summary>
        public async Task<ActionResult> GetValidMonthsListForDifferentValue(string dependingBudgetItemCodesCommaSep)
        {
            var result = await _apiBudgetService.GetValidMonthsListForDifferentValue(new Dictionary<string, object>{
                { "dependingBudgetItemCodesCommaSep", dependingBudgetItemCodesCommaSep}
            });
            if (!result.IsSucceded)
                return ResponseFailedMessage<BudgetHeadRes>(result.Message, result.StatusCode);

            // An inner join keeps only the months whose lookup code appears in the API's list, in
            // the order given by CommonHelper.GetMonths. For example, a response of 3 and 5 yields
            // those two month entries, and a code repeated in the response yields its month twice.
            var returnResult = CommonHelper.GetMonths()
                .Join(result.Response, pk => pk.LookupCode, fk => fk, (pk, fk) => pk);

            return Json(returnResult, JsonRequestBehavior.AllowGet);
        }

        #endregion Methods
    }
}
