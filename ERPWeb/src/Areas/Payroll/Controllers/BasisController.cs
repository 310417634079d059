/*
 * Handles payroll basis records: an index page, a paged grid read, an add/edit page, save, delete
 * and a lookup list cached in the browser. The edit page receives an encrypted id and decrypts it
 * before calling the payroll API. The add page is seeded with the next band code and flagged
 * IsAdd, so the POST can tell an add from an edit even though BandCode is already filled in.
 * Failures go through ResponseFailedMessage and fall back to the general error text when the API
 * gives no message. Caught exceptions are logged and answered with a generic failure JSON.
 */
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Payroll.BasicData;
using ERPWeb.Areas.Payroll.IServices;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Areas.Personal.Services;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Models.Base.Resources;
using DALTATOArchitectureBase;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
namespace ERPWeb.Areas.Payroll.Controllers
{
    public class BasisController : BaseController
    {
        readonly IApiPayrollService _apiPayrollService;
        readonly IApiPersonalService _apiPersonalService;
        /// <summary>
        /// The second parameter is typed as the concrete ApiPersonalService class, so the
        /// dependency container has to resolve that class itself; it is then stored behind
        /// IApiPersonalService.
        /// </summary>
        public BasisController(IApiPayrollService apiPersonlaService, ApiPersonalService apiPersonalService)
        {
            this._apiPayrollService = apiPersonlaService;
            this._apiPersonalService = apiPersonalService;
        }

        #region Basis
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PermissionOption.View_All_Organizational_Categories })]
        [Audit]
        public ActionResult Index()
        {
            // Access to this page comes only from the permission attribute; no check is made in
            // code.
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PermissionOption.View_All_Organizational_Categories })]
        public async Task<ActionResult> Basis_Read([DataSourceRequest] DataSourceRequest request, BasisSearchModel searchModel)
        {
            // The grid's paging state is attached to the search model, so one object carries both
            // the criteria and the requested page to the API.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiPayrollService.Basis_Read(searchModel);
            // A null payload is replaced by an empty PagingResult, so the grid shows no rows
            // rather than failing.
            PagingResult<BasisGridModel> basisResult = response.Response == null ? new PagingResult<BasisGridModel>() : response.Response;
            return Json(ConvertPagingResultToDataSourceResult(basisResult), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PermissionOption.Add_Organizational_Categories, (int)PermissionOption.Edit_Organizational_Categories })]
        public async Task<ActionResult> Save(string strId)
        {
            // A null or empty strId means a new record; any other value is decrypted to the
            // integer id. For example, "" gives null and takes the add branch.
            int? id = string.IsNullOrEmpty(strId) ? (int?)null : GetDecryptedParam(strId);
            if (!id.HasValue)
            {
                BasisModel Basis = new BasisModel();
                // The next band code is fetched up front. IsAdd is set so the POST adds the record
                // even though BandCode then has a value.
                var response = await _apiPayrollService.GetNextBandCode();
                Basis.BandCode = response.Response;
                Basis.IsAdd = true;
                return View(Basis);
            }
            else
            {
                // Loads the record by its decrypted id; on failure the API message is returned in
                // place of the page.
                var response = await _apiPayrollService.GetBasis(id);
                if (!response.IsSucceded)
                    return ResponseFailedMessage(response.Message, response.StatusCode);
                return View(response.Response);
            }
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PermissionOption.Add_Organizational_Categories, (int)PermissionOption.Edit_Organizational_Categories })]
        [HttpPost]
        public async Task<ActionResult> Save(BasisModel model)
        {
            try
            {
                // Invalid input returns the model errors as JSON before any service call is made.
                if (!ModelState.IsValid)
                {
                    return Json(new { Success = false, Data = GetModelError() });
                }
                var ResponseDayDate = await _apiPersonalService.GetDayRateLabelList();
                ViewBag.DayRateLabel = ResponseDayDate;
                WebApiResponse<BasisModel> response;

                // A form marked IsAdd is added; otherwise an existing BandCode selects edit.
                // The code itself is passed as the edit key.
                if (model.IsAdd != true && model.BandCode.HasValue)
                    response = await _apiPayrollService.EditBasis(model, model.BandCode);
                else
                    response = await _apiPayrollService.AddBasis(model);

                // When the API returns no message, the general error text is used instead, so the
                // client always receives some text.
                return response.IsSucceded ?
                 Json(new { Success = true, Data = ValidationMessageRes.SaveSuccess }) :
                 ResponseFailedMessage(response.Message ?? ValidationMessageRes.GeneralError, response.StatusCode);

            }
            catch (Exception e)
            { LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Basis  Error", false); }
            return Json(new { Success = false, Data = ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PermissionOption.Delete_Organizational_Categories })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Delete takes a plain integer id from the POST, unlike the edit page, which takes
                // an encrypted string.
                WebApiResponse<bool> response = await _apiPayrollService.RemoveBasis(id);
                return response.IsSucceded ?
                 Json(new { Success = true, Data = ValidationMessageRes.DeleteSuccess }) :
                 ResponseFailedMessage(response.Message ?? ValidationMessageRes.GeneralError, response.StatusCode);
            }
            catch (Exception e)
            { LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Basis   Error", false); }
            // Reached only when an exception was caught, since the try block returns on every
            // path.
            return Json(new { Success = false, Data = ValidationMessageRes.GeneralError });
        }
        #endregion
        #region Basis LookUp
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetBasisList()
        {
            // Cached in the browser for 60 seconds, and the payload is returned without checking
            // IsSucceded.
            var response = await _apiPayrollService.GetBasisList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
