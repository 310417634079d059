/*
 * Serves the general ledger's bank setup: a paged grid read, an add and edit form, save and
 * delete, and JSON lookups for banks and bank accounts. Bank data goes through the injected ledger
 * API service, while the currency list comes from a repository. Save(int?) loads or creates the
 * bank and copies each account's nullable payable and receivable chart codes into non-null fields
 * for the dropdowns. It also fills ViewBag lists that begin with a "Select" entry of code 0. The
 * posted Save turns 0 back into null before it chooses between edit and add by BankCode.
 */
using Kendo.Mvc.UI;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using SharedKernel;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using static BLL.Base.LogInterface;
using BLL.Common;
using DALTATOArchitectureBase.Paging;


namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class BankController : BaseController
    {
        private readonly IApiGenerlLedgerService _apiService;

        public BankController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }


        #region Bank

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23045 })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23045 })]
        public async Task<ActionResult> Bank_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // Kendo's paging, sorting and filters travel inside the search model, so the grid and
            // the API page the same way.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var responseResult = await _apiService.GetBank_Read(search);
            if (!responseResult.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(responseResult.Message, responseResult.StatusCode);

            return Json(this.ConvertPagingResultToDataSourceResult(responseResult.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23046, 23047 })]
        public async Task<ActionResult> Save(int? id)
        {
            BankModel model;

            if (id != null)
            {
                var responseResult = await _apiService.GetBank(id);
                if (!responseResult.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(responseResult.Message, responseResult.StatusCode);
                }
                model = responseResult.Response;


                // A null chart code becomes 0 so the dropdown selects the "Select" entry: payable
                // null gives 0, payable 512 gives 512. BankAccounts is iterated without a null
                // check, and this action has no catch.
                foreach (var bankAccoutn in model.BankAccounts)
                {

                    if (bankAccoutn.AccountsChartCodePayable == null)
                    {
                        bankAccoutn.NotNullAccountsChartCodePayable = 0;
                    }
                    else
                    {
                        bankAccoutn.NotNullAccountsChartCodePayable = (int)bankAccoutn.AccountsChartCodePayable;

                    }

                    if (bankAccoutn.AccountsChartCodeReceivable == null)
                    {
                        bankAccoutn.NotNullAccountsChartCodeReceivable = 0;
                    }
                    else
                    {
                        bankAccoutn.NotNullAccountsChartCodeReceivable = (int)bankAccoutn.AccountsChartCodeReceivable;

                    }



                }

            }
            else
            {
                model = new BankModel();
            }

            // One "Select" object with code 0 heads both account lists. Code 0 is the value the
            // posted Save reads as "no account", so the two sides must keep agreeing on it.
            var selectObj = new AccountsChartModel
            {
                AccountsChartCode = 0,
                Name = "Select",
                Arabic_Name = "اختر",
            };

            // A failed call leaves Response null, which becomes an empty list, so the dropdown
            // then shows only "Select".
            IList<AccountsChartModel> accountsChartNotMains = (await _apiService.GetAccountsChartNotMainByCategoryCode(null)).Response ?? new List<AccountsChartModel>();
            ViewBag.accountsChartNotMainsSelect = accountsChartNotMains;
            var accountsChartNotMainsNewList = new List<AccountsChartModel>();
            accountsChartNotMainsNewList.AddRange(accountsChartNotMains);
            accountsChartNotMainsNewList.Insert(0, selectObj);

            ViewBag.accountsChartNotMainsSelect = accountsChartNotMainsNewList;

            List<AccountsChartModel> accountsChartNotMainsNewListCategories = new List<AccountsChartModel>();

            // Category code 4 is passed to the API as is, and its results feed the separate
            // accountsChartNotMainsSelectcategory list.
            IList<AccountsChartModel> accountsChartNotMainsCategories = (await _apiService.GetAccountsChartNotMainByCategoryCode(4)).Response ?? new List<AccountsChartModel>();
            accountsChartNotMainsNewListCategories.AddRange(accountsChartNotMainsCategories);
            accountsChartNotMainsNewListCategories.Insert(0, selectObj);

            ViewBag.accountsChartNotMainsSelectcategory = accountsChartNotMainsNewListCategories;

            // Currencies are read through a repository built from the controller's connection
            // string and current language, not through the API service.
            CurrencyRepository currencyRepository = new CurrencyRepository(ConnectionString, CurrentLanguage);
            ViewBag.Currencies = currencyRepository.GetCurrencies();

            // An Ajax request gets just the form as a partial for a popup; a normal request gets
            // the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23046, 23047, 23049 })]
        public async Task<ActionResult> Save(BankModel model)
        {
            // Each account must have an account number. This check runs before ModelState, so its
            // message is the one shown when both fail.
            foreach (BanksAccountModel ba in model.BankAccounts)
            {
                if (String.IsNullOrEmpty(ba.AccountNumber))
                    return Json(new { success = false, message = GenerlLedgerCommonRes.MsgEnterAccountNumber });
            }

            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // This reverses the mapping from the form: 0 becomes null and any other code is
                // copied back, so 512 stays 512.
                foreach (BanksAccountModel ba in model.BankAccounts)
                {
                    if (ba.NotNullAccountsChartCodePayable == 0)
                        ba.AccountsChartCodePayable = null;
                    else ba.AccountsChartCodePayable = ba.NotNullAccountsChartCodePayable;

                    if (ba.NotNullAccountsChartCodeReceivable == 0)
                        ba.AccountsChartCodeReceivable = null;
                    else ba.AccountsChartCodeReceivable = ba.NotNullAccountsChartCodeReceivable;
                }

                // An empty account list passes the earlier loops, so this check is what stops a
                // bank from being saved without accounts.
                if (model.BankAccounts.Count == 0)
                    return Json(new { success = false, message = GenerlLedgerCommonRes.MsgMustAddBanksAccount });

                // A BankCode means the bank already exists and is edited; a null code means it is
                // added.
                if (model.BankCode != null)
                {

                    var responseEdit = await _apiService.EditBank(model, model.BankCode);
                    return responseEdit.IsSucceded
                        ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<GenerlLedgerCommonRes>(responseEdit.Message, responseEdit.StatusCode);
                }

                var responseAdd = await _apiService.AddBank(model);
                return responseAdd.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<GenerlLedgerCommonRes>(responseAdd.Message, responseAdd.StatusCode);

            }
            catch (Exception ex)
            {
                // Exceptions are logged and the user gets only the general error returned below.
                WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Bank Error");

            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23048 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed delete response is turned into an error result; only an exception falls
                // through to the general error.
                var responseResult = await _apiService.RemoveBank(id);
                return responseResult.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<GenerlLedgerCommonRes>(responseResult.Message, responseResult.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Bank Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> GetBank()
        {
            // This returns the full bank response, while GetBankForList uses the API's separate
            // list call.
            var responseResult = await _apiService.GetBank();
            if (!responseResult.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(responseResult.Message, responseResult.StatusCode);
            }

            return Json(responseResult.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetBankForList()
        {
            var responseResult = await _apiService.GetBankList();
            if (!responseResult.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(responseResult.Message, responseResult.StatusCode);
            }

            return Json(responseResult.Response, JsonRequestBehavior.AllowGet);
        }
        public async Task<JsonResult> GetBankAccount(int? bankAccountCode)
        {
            // IsSucceded is not checked here, so whatever Response holds after a failure is
            // serialised as is.
            var response = await _apiService.GetBankAccount(bankAccountCode);
            var model = response.Response;

            return Json(model, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetBankAccountBalance(int bankAccountCode)
        {
            // As in GetBankAccount, the balance response is returned without checking IsSucceded.
            var response = await _apiService.GetBankAccountBalance(bankAccountCode);
            var model = response.Response;

            return Json(model, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
