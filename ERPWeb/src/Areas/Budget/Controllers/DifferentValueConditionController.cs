/*
 * Backs the grid and edit form for the conditions attached to one different-value record,
 * identified by differentValueCode. Index hands that code to the partial view as its model, and
 * the grid reads through DifferentValueCondition_Read. The form is opened by the GET Save and
 * posted to the POST Save, and Delete removes one row. All data goes through the injected budget
 * API service: failures return through ResponseFailedMessage, while exceptions in Save and Delete
 * are logged and turned into a general-error JSON reply.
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
using Models.Base.Resources;
using System;
using System.ComponentModel.DataAnnotations;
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
    public class DifferentValueConditionController : BaseController
    {
        #region Constructors
        private readonly IApiBudgetService _apiBudgetService;
        public DifferentValueConditionController(
            IApiBudgetService apiBudgetService)
        {
            _apiBudgetService = apiBudgetService;
        }
        #endregion Constructors

        #region Methods
        [Audit]
        public ActionResult Index(int differentValueCode)
        {
            return PartialView("_Index", differentValueCode);
        }

        /// <summary>
        /// A missing differentValueCode is sent to the API as 0.
        /// </summary>
        public async Task<ActionResult> DifferentValueCondition_Read([DataSourceRequest] DataSourceRequest request, int? differentValueCode)
        {
            var result = await _apiBudgetService.GetDifferentValueConditions(differentValueCode ?? 0);
            if (!result.IsSucceded)
                return ResponseFailedMessage<BudgetItemRes>(result.Message, result.StatusCode);

            return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// With no id, the form opens on a blank model tied to the parent code (0 when that is
        /// missing) without calling the API; with an id, the existing condition is loaded.
        /// </summary>
        public async Task<ActionResult> Save(int? id, int? differentValueCode)
        {
            if (!id.HasValue)
            {
                var emptyModel = new DifferentValueConditionModel();
                emptyModel.DifferentValueCode = differentValueCode ?? 0;
                return PartialView("_Save", emptyModel);
            }
            var result = await _apiBudgetService.GetDifferentValueCondition(id);
            if (!result.IsSucceded)
                return ResponseFailedMessage<BudgetItemRes>(result.Message, result.StatusCode);

            return PartialView("_Save", result.Response);
        }

        [HttpPost]
        public async Task<ActionResult> Save(DifferentValueConditionModel model)
        {
            try
            {
                // Validation failures return success false with the model errors before any audit
                // data is built or the API is called.
                if (!ModelState.IsValid) return Json(new { success = false, message = GetModelError() });
                // A single client-local timestamp feeds both the Gregorian and the Hijri audit
                // dates, so the two always match.
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<DifferentValueConditionModel> result;
                // A non-null condition code means an edit, and the existing audit is passed in
                // with the Edit option; otherwise a fresh Create audit is built and the condition
                // is added.
                if (model.DifferentValueConditionCode != null)
                {
                    model.Audit = CreateModifyModel.FillAuditProperty(clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentUser.UserCode, CreateModifyModel.FillOptions.Edit, model.Audit);
                    result = await _apiBudgetService.EditDifferentValueCondition(model, model.DifferentValueConditionCode.GetValueOrDefault());
                }
                else
                {
                    model.Audit = CreateModifyModel.FillAuditProperty(clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentUser.UserCode, CreateModifyModel.FillOptions.Create);
                    result = await _apiBudgetService.AddDifferentValueCondition(model);
                }

                // The id returned on success is the parent DifferentValueCode, not the condition's
                // own code.
                if (result.IsSucceded)
                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess, id = model.DifferentValueCode });

                return ResponseFailedMessage<BudgetItemRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so control falls through to the
                // general-error reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Budget Item Different Value Condition Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Only the result's success flag, message and status code are used; its payload is
                // ignored.
                var result = await _apiBudgetService.RemoveDifferentValueCondition(id);
                if (!result.IsSucceded)
                    return ResponseFailedMessage<BudgetItemRes>(result.Message, result.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Budget Item Different Value Condition Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion Methods
    }
}
