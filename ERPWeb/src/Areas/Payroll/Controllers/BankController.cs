/*
 * Serves the payroll bank list: an index page, a paged grid read, an add/edit partial form, save
 * and delete actions, and two lookup lists cached in the browser. All data goes through the
 * injected payroll API service, whose WebApiResponse wrapper carries IsSucceded, Message,
 * StatusCode and Response. Grid reads convert the Kendo request into a paging request and the
 * paging result back into a Kendo result. Writes answer with a JSON object of Success and Data
 * that the client form reads, and caught exceptions are logged and answered with the general error
 * text.
 */
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Payroll.Resources;
using ERPWeb.Areas.Payroll.IServices;
using ERPWeb.Controllers;
using DALTATOArchitectureBase;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
using BLL.Base;
using ERPWeb.Helper;

namespace ERPWeb.Areas.Payroll.Controllers
{
    public class BankController : BaseController
    {
        /// <summary>
        /// The only dependency of this controller; it is set once in the constructor and shared by
        /// every action.
        /// </summary>
        readonly IApiPayrollService _apiPayrollService;
        public BankController(IApiPayrollService apiPersonlaService)
        {
            this._apiPayrollService = apiPersonlaService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PermissionOption.View_All_BankList })]
        public ActionResult Index()
        {
            // Index checks the permission in code as well as through the attribute, and renders
            // the UnAuthorized view when the check fails.
            if (!CheckAuthorization((int)PermissionOption.View_All_BankList))
                return View(UnAuthorized);
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PermissionOption.View_All_BankList })]
        public async Task<ActionResult> Bank_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Attaches the grid's paging state to the search model, so a single object carries
            // both the search criteria and the requested page to the API.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiPayrollService.Bank_Read(searchModel);
            // A null payload becomes an empty PagingResult, so the grid gets an empty page rather
            // than a null.
            PagingResult<global::Models.Payroll.BankGridModel> gsgBankList = response.Response == null ? new PagingResult<global::Models.Payroll.BankGridModel>() : response.Response;
            return Json(ConvertPagingResultToDataSourceResult(gsgBankList), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PermissionOption.Add_BankList, (int)PermissionOption.Edit_BankList })]
        public async Task<ActionResult> Save(byte? id)
        {
            // The presence of an id decides which permission is checked: id null means a new bank
            // and needs Add_BankList, while id 3 means editing bank 3 and needs Edit_BankList.
            if (!CommonHelper.CheckAuthorization(id==null?(int) PermissionOption.Add_BankList:(int) PermissionOption.Edit_BankList))
                return View(UnAuthorized);
            if (!id.HasValue)
            {
                // A new bank form is pre-filled with the next serial from the API, turned into a
                // string because Serial is a string property.
                var responseBasis = await _apiPayrollService.GetNextSerialBank();
                global::Models.Payroll.BankModel gsgBankExcutive = new global::Models.Payroll.BankModel();
                gsgBankExcutive.Serial = responseBasis.Response.ToString();
                return PartialView(gsgBankExcutive);
            }
            else
            {
                // Editing loads the bank by its byte id; on failure the message is resolved
                // against CommonRes and returned in place of the form.
                var response = await _apiPayrollService.GetBank(id);
                if (!response.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
                else
                    return PartialView(response.Response);
            }
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PermissionOption.Add_BankList, (int)PermissionOption.Edit_BankList })]
        public async Task<ActionResult> Save(global::Models.Payroll.BankModel model)
        {
            try
            {
                // Validation errors go back as JSON with Success false and the collected model
                // errors, and no API call is made.
                if (!ModelState.IsValid)
                {
                    return Json(new { Success = false, Data = GetModelError() });
                }
                var userDate = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<global::Models.Payroll.BankModel> response;
                // A BankCode value marks an existing bank, so the code is also passed as the edit
                // key; without it the model is added as new.
                if (model.BankCode.HasValue)
                    response = await _apiPayrollService.EditBank(model, model.BankCode);
                else
                    response = await _apiPayrollService.AddBank(model);
                // The "priorityExist" failure is translated through CommonRes and sent as a plain
                // JSON failure, while every other failure takes the ResponseFailedMessage path.
                if (!response.IsSucceded && response.Message == "priorityExist")
                    return Json(new { Success = false, Data = ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);
                return response.IsSucceded ?
                 Json(new { Success = true, Data = ValidationMessageRes.SaveSuccess }) :
                 ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            }
            catch (Exception e)
            { LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Bank  Error", false); }
            // This line is reached only after an exception was caught, because every path inside
            // the try returns.
            return Json(new { Success = false, Data = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)PermissionOption.Delete_BankList })]
        public async Task<ActionResult> Delete(byte id)
        {
            // The delete permission is checked again in code; the id is a byte, the same type the
            // form action uses.
            if (!CommonHelper.CheckAuthorization((int)PermissionOption.Delete_BankList))
                return View(UnAuthorized);
            try
            {
                var response = await _apiPayrollService.RemoveBank(id);

                // Failure text for delete is resolved against OrganizationCategoryRes, not
                // CommonRes as in save.
                return response.IsSucceded ?
                 Json(new { Success = true, Data = ValidationMessageRes.DeleteSuccess }) :
                 ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            { LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Bank   Error", false); }
            return Json(new { Success = false, Data = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Cached in the browser for 60 seconds; the Response payload is returned as is, without
        /// checking IsSucceded.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetBanks()
        {
            var response = await _apiPayrollService.GetBankList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetExportFileType()
        {
            // Follows the same pattern as GetBanks: the raw payload is returned and cached in the
            // browser for 60 seconds.
            var response = await _apiPayrollService.GetExportFileType();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
