/*
 * Serves the web screens for chart-of-accounts levels by forwarding each action to the general
 * ledger API service held in _apiService and shaping its result for the browser. The grid read
 * turns the Kendo request into a paging request and converts the result back. The GET Save loads
 * an existing level or a prepared new one for the form, while the POST Save, Delete and the list
 * actions answer with JSON. Every failed service result goes to the base class's
 * ResponseFailedMessage with the service message and status code.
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
    public class AccountsChartLevelController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and shared by every action, so all data access in this
        /// controller goes through it.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiService;

        public AccountsChartLevelController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            this._apiService = apiGenerlLedgerService; ;
        }

        #region Kendo

        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23128 })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23128 })]
        public async Task<ActionResult> AccountsChartLevel_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid request is converted into the search model's paging request so the service
            // does the paging, and the paged result is converted back into the grid format below.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiService.GetChartofAccountsLevel_Read(search);

            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
            }

            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Add & Edit

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23129, 23130 })]
        public async Task<ActionResult> Save(int? id)
        {
            var clientDatetime = GetClientDateTime(DateTime.UtcNow);

            AccountsChartLevelModel AccountsChartLevelItem;

            // A given id means edit and loads the stored level; a null id means add and starts
            // from a model prepared by the service.
            if (id != null)
            {
                var result = await _apiService.GetChartofAccountsLevel(id);

                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
                }

                AccountsChartLevelItem = result.Response;
            }
            else
            {
                // This empty instance is replaced below by the service response.
                AccountsChartLevelItem = new AccountsChartLevelModel();
                // A failed call for the prepared model returns the service message and status,
                // as the edit branch does.
                var res = await _apiService.SaveGetChartofAccountsLevel();
                if (!res.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(res.Message, res.StatusCode);
                }

                AccountsChartLevelItem = res.Response;

                // Only the add branch sets IsEditable, so an edited item keeps whatever value the
                // service returned.
                AccountsChartLevelItem.IsEditable = true;
            }

            // The same model is rendered as a partial view for AJAX requests and as a full page
            // otherwise.
            if (Request.IsAjaxRequest())
            {
                return PartialView(AccountsChartLevelItem);
            }
            return View(AccountsChartLevelItem);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23129, 23130, 23132 })]
        public async Task<ActionResult> Save(AccountsChartLevelModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // The key picks the operation: a model with AccountsChartLevelCode 7 goes to
                    // EditChartofAccountsLevel(model, 7), and a null code goes to
                    // AddChartofAccountsLevel.
                    if (model.AccountsChartLevelCode != null)
                    {
                        var result = await _apiService.EditChartofAccountsLevel(model, model.AccountsChartLevelCode);
                        if (result.IsSucceded)
                            return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                        else
                            return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
                    }
                    else
                    {
                        var result = await _apiService.AddChartofAccountsLevel(model);
                        if (result.IsSucceded)
                            return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                        else
                            return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and not rethrown, so control falls through to the
                    // general error reply and the client still gets JSON.
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save ChartofAccountsLevel Error");
                }
                return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
            }
            else
            {
                // Invalid input makes no service call, and the model errors are sent back as the
                // response text.
                return Json(new { success = false, responseText = GetModelError() });
            }
        }
        #endregion

        #region Delete

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23131 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiService.RemoveChartofAccountsLevel(id);
                if (result.IsSucceded)
                    return Json(new { success = true, responseText = ValidationMessageRes.DeleteSuccess });
                else
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // As in Save, a thrown exception is logged and answered with the general error
                // message after the catch.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete ChartofAccountsLevel Error");
            }
            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region List & Others

        /// <summary>
        /// Returns the service's level data as JSON, with GET allowed so a client script can fetch
        /// it directly.
        /// </summary>
        public async Task<ActionResult> GetChartofAccountsLevel()
        {
            var result = await _apiService.GetChartofAccountsLevel();

            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
            }

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same shape as the action above but backed by the service's list call.
        /// </summary>
        public async Task<ActionResult> GetChartofAccountsLevelForList()
        {
            var result = await _apiService.GetChartofAccountsLevelList();

            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
            }

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
