/*
 * Serves the new hire request workflow screens. It reads grids and forms from the injected
 * workflow API service, posts saves, deletes, cancellations and onboarding confirmations back to
 * it, and renders views from the responses. The constructor stamps request-type header data onto
 * the service's integration manager before any action runs. Grid actions either turn the Kendo
 * request into a paging request for server-side paging, or apply Kendo's paging and sorting to a
 * list already returned. Successful writes notify the workflow hub for the new hire request type.
 * Contract and position lookups are read through repositories built from the connection string,
 * not through the API service.
 */
using BLL.Personal;
using ERPWeb.Helper;
using Models.Base.Resources;
using Models.Common;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Payroll;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using BLL.WorkFlow;
using Models.Base;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System.Threading.Tasks;
using LookupRepository = BLL.Common.LookupRepository;
using ContractModel = Models.WorkFlow.ApiDto.ContractModel;


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Each action awaits the API service and unwraps its Response; only Delete, Cancel and
    /// OnboardingActuallyEmployee catch exceptions.
    /// </summary>
    public class NewHireRequestApiController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.NewHireRequest;
        private const int RequestTypeInt = (int)NewHireRequestApiController.RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;

        public NewHireRequestApiController(IApiWorkFlowService apiWFService)
        {
            this._apiWFService = apiWFService;
            // Sets the header data once per controller instance, so every later call on the
            // service from this controller is tagged with the new hire request type.
            this._apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData((int)RequestType.NewHireRequest);
        }

        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.WF_NewHireRequest })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> NewHireRequest_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // The user and employee codes are overwritten from the signed-in user, so any values
            // posted by the grid for these fields are ignored.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchEmployeeId = CurrentUser.EmployeeCode;
            // Kendo's page, sort and filter settings become a paging request, so the API pages the
            // data and the result is converted back for the grid.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            PagingResult<ApiNewHireRequestModel> result = (await _apiWFService.GetSearchNewHireRequest(searchModel)).Response;
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }
        
        public async Task<ActionResult> gridKeeping_Read([DataSourceRequest]DataSourceRequest request, int? newHireRequestCode)
        {
            List<KeepingModel> result = (await _apiWFService.GetNewHireRequestKeeping(newHireRequestCode)).Response;
            // A null response becomes an empty list, so ToDataSourceResult runs and the grid shows
            // no rows.
            result = result ?? new List<KeepingModel>();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> gridDocumentsFiles_Read([DataSourceRequest]DataSourceRequest request, int? newHireRequestCode)
        {
            // The false flag asks the service for the non-detail file list;
            // gridDocumentsFilesDetail_Read passes true and needs a non-null request code.
            List<NewHireRequestFilesModel> result = (await _apiWFService.GetNewHireDocumentsFiles(newHireRequestCode, false)).Response;
            result = result ?? new List<NewHireRequestFilesModel>();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> gridDocumentsFilesDetail_Read([DataSourceRequest]DataSourceRequest request, int newHireRequestCode)
        {
            List<NewHireRequestFilesModel> result = (await _apiWFService.GetNewHireDocumentsFiles(newHireRequestCode, true)).Response;
            result = result ?? new List<NewHireRequestFilesModel>();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> gridPositionCondition_Read([DataSourceRequest]DataSourceRequest request, string positionCode, int? newHireRequestCode)
        {
            // With no position selected, the grid gets a JSON null and the service is not called.
            if (string.IsNullOrEmpty(positionCode))
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }
            List<NewHireRequestConditionModel> result = (await _apiWFService.GetNewHirePositionCondition(positionCode, newHireRequestCode)).Response;
            result = result ?? new List<NewHireRequestConditionModel>();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpGet, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.WF_NewHireRequestList, (int)SecurityPrivileges.WF_NewHireRequestAdd })]
        public async Task<ActionResult> Save(int? id, string pageRef)
        {
            // A user with no location code sends 0, the default for a null int.
            NewHireRequestPrepareSaveModel result = (await _apiWFService.GetNewHireRequestPrepareSave(id, CurrentUser.LocationCode.GetValueOrDefault())).Response;
            ApiNewHireRequestModel model = result.NewHireRequest;
            // Page reference defaults to "R" when the caller passes none; Details applies the same
            // default.
            ViewBag.PageRef = string.IsNullOrEmpty(pageRef) ? "R" : pageRef;
            ViewBag.Basis = result.BasisList;
            ViewBag.CurriencesRates = result.CurrenciesRateList;
            ViewBag.Curriences = result.CurrencyList;
            ViewBag.ConditionCategory = result.ConditionCategoryList;
            ViewBag.DocumentsTypes = result.DocumentsTypesList;
            ViewBag.MinHiringDate = result.MinHiringDate;
            ViewBag.ResidenceType = result.ResidenceTypeList;
            NewHireRequestLookupsModel lookups = (await _apiWFService.GetNewHireRequestLookups()).Response;
            ViewBag.RequestLookups = lookups;
            // For a new request (no id), the birth date from the prepare-save model is cleared so
            // the form starts without one.
            if (id == null)
            {
                model.BirthDate = null;
            }
            return View(model);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.WF_NewHireRequestSave })]
        public async Task<ActionResult> SaveRequest(ApiNewHireRequestModel model)
        {
            string message = string.Empty;
            WebApiResponse<ApiNewHireRequestModel> result;
            // A present request code means the request already exists and is edited; otherwise it
            // is added.
            if (model.NewHireRequestCode != null)
            {
                result = await _apiWFService.EditNewHireRequest(model, model.NewHireRequestCode);
            }
            else
            {
                result = await _apiWFService.AddNewHireRequest(model);
            }
            // On failure the API's own message is returned and the workflow hub is not notified.
            if (!result.IsSucceded)
            {
                return Json(new { success = false, message = result.Message});
            }
            StartWorkFlowHub(RequestType.NewHireRequest);
            // On success the client gets the fixed save-with-email resource text, not the API's
            // message.
            message = ValidationMessageRes.SaveSuccessWithSendingEmail;
            return Json(new { success = result.IsSucceded, message = message });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.WF_NewHireRequestRemove })]
        public async Task<ActionResult> Delete(int id)
        {
            bool flag;
            string message;
            // Any exception from the remove call is logged and reported as a general error with
            // success false.
            try
            {
                flag = (await _apiWFService.RemoveNewHireRequest(id)).IsSucceded;

                message = (flag ? ValidationMessageRes.DeleteSuccess : ValidationMessageRes.DeleteFailed);
            }
            catch (Exception exception)
            {
                flag = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Delete New Hire Request Error", false);
            }
            // The hub is notified only after a successful removal.
            if (flag)
            {
                StartWorkFlowHub(RequestType.NewHireRequest);
            }
            return Json(new { success = flag, message = message });
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.WF_NewHireRequestCancel })]
        public async Task<ActionResult> Cancel(int id)
        {
            bool flag;
            string message;
            try
            {
                WebApiResponse<bool> result = await _apiWFService.CancelNewHireRequest(id);
                bool res = result.Response;
                flag = result.IsSucceded;
                // Unlike Delete, a failed cancel shows the API's message instead of a fixed
                // failure text.
                message = (flag ? NewEmployeesRequestRes.CancelNewEmployeesSuccess : result.Message);
            }
            catch (Exception exception)
            {
                flag = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Cancel New Hire Request Error", false);
            }
            if (flag)
            {
                StartWorkFlowHub(RequestType.NewHireRequest);
            }
            return Json(new { success = flag, message = message });
        }

        public async Task<ActionResult> NewHireRequestSignatures(int id)
        {
            List<ApiNewHireRequestSignatureModel> result = (await _apiWFService.GetNewHireRequestSignatures(id)).Response;

            // Ajax callers get the signatures as a partial view for embedding; direct requests get
            // the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(result);

            }
            return View(result);
        }

        public async Task<ActionResult> Details(int id, string pageRef)
        {
            // Same lookup setup as Save, but taken from the details response, which also supplies
            // the security users list; the birth date is left as returned.
            NewHireRequestCustomDetailsModel result = (await _apiWFService.GetNewHireRequestDetails(id)).Response;
            ApiNewHireRequestModel model = result.NewHireRequest;
            ViewBag.Basis = result.Basis;
            ViewBag.PageRef = string.IsNullOrEmpty(pageRef) ? "R" : pageRef;
            ViewBag.ConditionCategory = result.ConditionCategory;
            ViewBag.CurriencesRates = result.CurrenciesRate;
            ViewBag.Curriences = result.Currency;
            ViewBag.SecurityUsers = result.SecurityUser;
            NewHireRequestLookupsModel lookups = (await _apiWFService.GetNewHireRequestLookups()).Response;
            ViewBag.RequestLookups = lookups;
            return View(model);
        }
        public ActionResult NewHireRequestDetails(long id)
        {
            // Reads the report format from configuration on every call and converts it to an int.
            int format = Convert.ToInt32(CommonHelper.GetConfigParameter("WFNewHirePrintReportForm").ConfigValue);
            if (Request.IsAjaxRequest())
            {
                // The standard format receives the bare numeric code in the view bag.
                if (format == (int)ReportType.Standard)
                {
                    ViewBag.NewHireRequestRequestCode = id;
                    return PartialView("Report");
                }
                else
                {
                    // Other formats receive a query fragment instead; for id 42 it becomes "?where
                    // [WF_NewHireRequest].NewHireRequestCode=42".
                    ViewBag.NewHireRequestRequestCode = "?where [WF_NewHireRequest].NewHireRequestCode=" + id.ToString();
                    return PartialView("ReportTwo");
                }
            }
            else
            {
                // A non-Ajax request renders the standard report view without setting the request
                // code in the view bag.
                return View("Report");
            }
        }

        /// <summary>
        /// The browser may reuse the contracts JSON for up to 60 seconds before asking again.
        /// </summary>
        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public JsonResult GetContracts(int? projectCode)
        {
            // Contracts come from a lookup repository in the current language, not from the API
            // service; a null project code is passed through as is.
            List<ContractModel> result = new LookupRepository(ConnectionString, CurrentLanguage).GetNewHireContracts(projectCode);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        #region OnboardingChecklist

        public async Task<ActionResult> OnboardingChecklistStatus(int id)
        {
            PositionRepository repository = new PositionRepository(ConnectionString, CurrentLanguage);
            // All positions are loaded once and then matched in memory against each checklist
            // item.
            var positions = repository.GetAllPositions(DropDownTextKinds.DropDownlist);

            List<NewHireOnboardingChecksModel> result = (await _apiWFService.GetChecklistByNewHireRequestCode(id)).Response;
            foreach (var item in result)
            {
                // Items are matched on the position code of their linked new hire request.
                var tmpPosition = positions.FirstOrDefault(p => p.PositionCode == item.NewHireRequestNavigation.PositionCode);
                if (tmpPosition != null)
                {
                    // Builds "code - name", using the Arabic name only when the current language
                    // is Arabic; for code "P01" and English name "Clerk" this gives "P01 - Clerk".
                    // Items with no matching position keep the name the API returned.
                    item.NewHireRequestNavigation.PositionName = tmpPosition.PositionCode + " - " + (CurrentLanguage == Languages.Arabic ? tmpPosition.Arabic_Name : tmpPosition.Name);
                }
            }
            if (Request.IsAjaxRequest())
            {
                return PartialView(result);

            }
            return View(result);
        }
        /// <summary>
        /// Posts the onboarding confirmation for one request. On failure it returns the API
        /// message; on success it returns the cancel-success resource text and notifies the
        /// workflow hub.
        /// </summary>
        [HttpPost]
        public async  Task<ActionResult> OnboardingActuallyEmployee(int id)
        {
            bool flag;
            string message;
            try
            {
                WebApiResponse<bool> result = await _apiWFService.OnboardingActuallyEmployee(id);
                bool res = result.Response;
                flag = result.IsSucceded;
                message = (flag ? NewEmployeesRequestRes.CancelNewEmployeesSuccess : result.Message);
            }
            catch (Exception exception)
            {
                flag = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Cancel New Hire Request Error", false);
            }
            if (flag)
            {
                StartWorkFlowHub(RequestType.NewHireRequest);
            }
            return Json(new { success = flag, message = message });
        }

        #endregion OnboardingChecklist
    }
}
