/*
 * Serves the Payroll bank-account-type screens by sending every data operation to the injected
 * payroll API service and shaping its replies for the browser. Index renders the page,
 * BankAccountType_Read feeds a Kendo grid with paged rows, the GET Save prepares the add or edit
 * form, the POST Save and Delete answer with a JSON object holding isSuccess and message, and
 * GetBankAccountTypes returns the whole list. Every action except GetBankAccountTypes carries a
 * permission attribute, and Index and Delete also check authorization in code. API failures go
 * through ResponseFailedMessage, and exceptions in the POST Save and in Delete are logged and
 * become a general error message.
 */
using System.Web.Mvc;
using BLL.Base;


using BLL.Logging;
using ERPWeb.Helper;
using Models.BasicData;
using Models.Payroll;
using Models.Personal;
using ERPWeb.Controllers;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using LogInfo = BLL.Logging.LogInfo;

using Models.Base;
using ERPWeb.Areas.Payroll.IServices;
using System.Threading.Tasks;
using Models.Base.Resources;
using DALTATO.Integration;
using Models.Personal.Resources;
using Models.BasicData.Resources;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using System;
using Models.Payroll.Resources;
using Newtonsoft.Json;

namespace ERPWeb.Areas.Payroll.Controllers
{
    public class BankAccountTypeController : BaseController
    {
        #region ---------------------- Ctor ------------------
        /// <summary>
        /// The only collaborator of this controller; every read and write of bank account types
        /// goes through it.
        /// </summary>
        private readonly IApiPayrollService _apiPayrollService;
        public BankAccountTypeController(IApiPayrollService apiPersonlaService)
        {
            this._apiPayrollService = apiPersonlaService;
        }
        #endregion -------------------- Ctor --------------------

        #region ---------------------- Methods ------------------
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.BankAccountTypeView })]
        public ActionResult Index()
        {
            // Returns the UnAuthorized view in addition to the attribute check, so the page is not
            // rendered when the in-code check fails.
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.BankAccountTypeView)) return View(UnAuthorized);
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.BankAccountTypeView })]
        public async Task<ActionResult> BankAccountType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Puts the grid's paging request from the Kendo DataSourceRequest onto the search
            // model, so the API returns only the requested page.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<BankAccountTypeModel> paging = (await this._apiPayrollService.BankAccountType_Read(searchModel)).Response;

            // A null Response is replaced by an empty paging result, so the grid gets an empty
            // result instead of null.
            paging = paging ?? new PagingResult<BankAccountTypeModel>();

            return Json(ConvertPagingResultToDataSourceResult(paging), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.BankAccountTypeAdd, (int)SecurityPrivilegeIDs.BankAccountTypeEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            // A null id means a new record: the form starts with the next serial from the API. Any
            // other id loads the existing record for editing.
            if (id == null)
            {
                var nextSerial = await _apiPayrollService.GetNextSerialBankAccountType();

                var model = new BankAccountTypeModel
                {
                    Serial = nextSerial.Response.ToString()
                };
                return PartialView(model);
            }

            var apiResult = await this._apiPayrollService.GetBankAccountType(id);
            if (!apiResult.IsSucceded)
            {
                // A failed lookup returns the API message, resolved against CommonRes resources,
                // together with the API status code instead of the form.
                return ResponseFailedMessage<CommonRes>(apiResult.Message, apiResult.StatusCode);
            }

            return PartialView(apiResult.Response);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 25007 })]
        public async Task<ActionResult> Save(BankAccountTypeModel model)
        {
            try
            {
                // Invalid input returns early with the model errors, and the API is not called.
                if (!ModelState.IsValid)
                {
                    return Json(new { isSuccess = false, message = GetModelError() });
                }

                DateTime date = GetClientDateTime(DateTime.UtcNow);

                WebApiResponse<BankAccountTypeModel> response;
                // A non-null BankAccountTypeCode marks an existing record, so the model is sent to
                // the edit call under that code. A null code sends it to the add call.
                if (model.BankAccountTypeCode != null)
                {

                    response = await _apiPayrollService.EditBankAccountType(model, model.BankAccountTypeCode);
                }
                else
                {
                    response = await _apiPayrollService.AddBankAccountType(model);


                }
                // The "priorityExist" failure is turned into a localized CommonRes message. Every
                // other failure goes through ResponseFailedMessage with the API status code.
                if (!response.IsSucceded && response.Message == "priorityExist")
                {
                    return Json(new { isSuccess = false, message = ResourceMessage<CommonRes>( response.Message) }, JsonRequestBehavior.AllowGet);
                }

                return response.IsSucceded ? Json(new { isSuccess = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged, and control falls through to the general error JSON
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save BankAccountType  Error");
            }

            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.BankAccountTypeDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CommonHelper.CheckAuthorization((int)SecurityPrivilegeIDs.BankAccountTypeDelete)) return View(UnAuthorized);
            try
            {
                var apiResult = await _apiPayrollService.RemoveBankAccountType(id);

                return apiResult.IsSucceded ? Json(new { isSuccess = true, message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<OrganizationCategoryRes>(apiResult.Message, apiResult.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete BankAccountType   Error");
            }
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// Caches the response in the client for 60 seconds, so repeated calls within that window
        /// may not reach the server.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetBankAccountTypes()
        {
            var list = (await _apiPayrollService.GetBankAccountTypeList()).Response;

            // AllowGet is needed because MVC refuses to return JSON to a GET request without it.
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
