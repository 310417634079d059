/*
 * Manages financial years for the general ledger web screens, forwarding each action to the API
 * service in _apiService. The grid read pages through the service. The GET Save prepares the form
 * model for a new or an existing year, and the POST Save adds or edits depending on whether the
 * year code is set. Delete removes a year by id. The remaining actions return year data as JSON, a
 * year's suspend periods as a partial view, and the year the service matches to a date.
 */
using BLL.Base;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class FinancialYearsController : BaseController
    {
        private readonly IApiGenerlLedgerService _apiService;

        public FinancialYearsController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            this._apiService = apiGenerlLedgerService;
        }

        #region Kendo

        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23120 })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23120 })]
        public async Task<ActionResult> FinancialYear_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid request becomes the paging request on the search model, and the paged
            // service result is converted back into the grid's data format.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiService.GetFinancialYear_Read(search);

            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
            }

            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Add & Edit

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23121, 23122 })]
        public async Task<ActionResult> Save(int? id)
        {
            // The current UTC time is passed through the base GetClientDateTime helper; the result
            // is used only to stamp the modification date in the edit branch.
            var clientDatetime = GetClientDateTime(DateTime.UtcNow);

            FinancialYearGetModel financialYearItem;

            // Edit path: the stored year is loaded and its creation audit is copied to the ViewBag
            // so the view can show it.
            if (id != null)
            {
                var result = await _apiService.GetFinancialYear(id);

                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
                }

                financialYearItem = result.Response;

                ViewBag.CreatedBy = financialYearItem.Audit.CreatedBy;
                ViewBag.CreationDate = financialYearItem.Audit.CreationDate;
                // The audit is pre-filled with the current user's code and the converted time, so
                // the form model already names the modifier before it is submitted.
                financialYearItem.Audit.ModifiedBy = CurrentUser.UserCode;
                financialYearItem.Audit.ModificationDate = clientDatetime;
            }
            else
            {
                // Add path: the form starts from the model the service prepares, taken straight
                // from its Response.
                financialYearItem = (await _apiService.SaveGetFinancialYear()).Response;
            }

            if (Request.IsAjaxRequest())
            {
                // AJAX requests get a partial view of the same model, and other requests get the
                // full page.
                return PartialView(financialYearItem);
            }
            return View(financialYearItem);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23121, 23122, 23124 })]
        public async Task<ActionResult> Save(FinancialYearModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // The form posts back as FinancialYearModel, a different type from the
                    // FinancialYearGetModel used to render it. A FinancialYearCode of 3 sends
                    // EditFinancialYear(model, 3), and a null code sends AddFinancialYear.
                    if (model.FinancialYearCode != null)
                    {
                        var result = await _apiService.EditFinancialYear(model, model.FinancialYearCode);
                        if (result.IsSucceded)
                            return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                        else
                            return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
                    }
                    else
                    {
                        var result = await _apiService.AddFinancialYear(model);
                        if (result.IsSucceded)
                            return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                        else
                            return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and not rethrown, so control reaches the general
                    // error reply below and the client still receives JSON.
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save FinancialYear Error");
                }
                return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
            }
            else
            {
                // Invalid input makes no service call, and the model errors are returned as the
                // response text.
                return Json(new { success = false, responseText = GetModelError() });
            }
        }
        #endregion

        #region Delete

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23123 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiService.RemoveFinancialYear(id);
                if (result.IsSucceded)
                    return Json(new { success = true, responseText = ValidationMessageRes.DeleteSuccess });
                else
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // A thrown exception from the removal is logged and answered with the general
                // error message after the catch.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete FinancialYear Error");
            }
            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region List & Others

        /// <summary>
        /// Returns the service's financial year data as JSON, with GET allowed so a client script
        /// can request it.
        /// </summary>
        public async Task<ActionResult> GetFinancialYear()
        {
            var result = await _apiService.GetFinancialYear();

            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
            }

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetFinancialYearForList()
        {
            var result = await _apiService.GetFinancialYearList();

            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
            }

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads the suspend periods of the year with the given id and renders the service's list
        /// directly into a partial view.
        /// </summary>
        public async Task<ActionResult> SuspendPeriods(int id)
        {
            var result = await _apiService.GetFinancialYearsSuspendPeriodList(id);

            IList<FinancialYearsSuspendPeriodWithAddedNameModel> list = result.Response;

            return PartialView(list);
        }

        /// <summary>
        /// Asks the service for the financial year that matches CurrentDate, which is bound from
        /// the request.
        /// </summary>
        public async Task<ActionResult> GetFinancialYearByDate(DateTime CurrentDate)
        {
            var result = await _apiService.getFinancialYearByDate(CurrentDate);

            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
            }

            // The success flag here is always true, because a failed result has already returned
            // above.
            return Json(new { success = result.IsSucceded, financialYear = result.Response }, JsonRequestBehavior.AllowGet);
        }


        #endregion
    }
}
