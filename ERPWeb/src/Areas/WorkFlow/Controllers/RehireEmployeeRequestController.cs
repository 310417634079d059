/*
 * Handles rehire employee requests in the workflow module: a paged grid, a create and edit form,
 * deletion, cancellation, details, and partial views with employee information. Each action calls
 * the injected workflow API service, which the constructor tags with this request type before any
 * action runs. A request becomes read-only once it has any approval, a non-zero MainType, or a
 * creator other than the current user. The edit form marks such records, and the save post checks
 * the stored record again before sending an edit. Successful saves, successful cancels and every
 * delete attempt then call StartWorkFlowHub for this request type.
 */
using BLL.Base;
using BLL.Logging;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.Payroll;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class RehireEmployeeRequestController: WorkFlowBaseController
    {
        #region Fields 

        private readonly IApiWorkFlowService _apiService ;
        /// <summary>
        /// Both constants name the same request type; the integer form feeds the header data, the
        /// posted model's RequestTypeCode and the hub calls.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.RehireEmployee;
        const int RequestTypeInt = (int)RequestType.RehireEmployee;

        #endregion

        #region Constructors 
        public RehireEmployeeRequestController(IApiWorkFlowService apiService)
        {
            _apiService = apiService;
            // The header is set on the service's integration manager here, so the request type is
            // attached before any action uses the service.
            _apiService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion

        #region Actions

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15593 })]
        public ActionResult Index()
        {
            return View();
        }

        #region Grid

        public async Task<ActionResult> RehireEmployeeRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel )
        {
            // Whatever user id the client sends is replaced by the signed-in user's code before
            // the search is sent.
            searchModel.SrchUserId  = CurrentUser.UserCode;
            // Kendo's paging settings are translated into the API's paging request, and the paged
            // result is converted back below, so paging is done by the API, not in memory.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var model = (await _apiService.GetRehireEmployeeRequestSearch(searchModel)).Response;
            return Json(ConvertPagingResultToDataSourceResult(model), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Crud

        [HttpGet]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15594 })]
        public async Task<ActionResult> Save(string strId)
        {
            int modelId = 0;
            if (!string.IsNullOrEmpty(strId))
            {
               // The id arrives encrypted in the URL. An empty value leaves modelId at 0, which
               // selects a new request below. Convert.ToInt32 throws if the decrypted text is not
               // a number.
               modelId =Convert.ToInt32(EncryptionManager.DecryptUrl(strId ));
            }
            
            ApiMasterRequestsModel model;
            if (modelId > 0)
            {
                model = (await _apiService.GetRehireEmployeeRequestById(modelId)).Response;
                // Any approval, a non-zero MainType or another creator locks the form; the POST
                // Save applies the same test to the stored record, so this flag only drives the
                // view.
                if (model.HaveAnyApproval || model.MainType != 0 || model.CreatedBy != CurrentUser.UserCode)
                {
                    model.CantEdit = true;
                }
            }
            else
            {
                // A new request needs its rehire detail object created because the form binds to
                // fields under WF_RehireEmployeeRequestNavigation; the request date defaults to
                // today.
                model = new ApiMasterRequestsModel();
                model.WF_RehireEmployeeRequestNavigation = new RehireEmployeeRequestModel();
                model.RequestDate = DateTime.Today;
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15590, 15591 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            #region Validation

            var DestinationTime = GetClientDateTime(DateTime.UtcNow);

            //Prevent Edit Completed Request
            if (model.MasterRequestCode != null)
            {
                // Edits are checked against the stored record, not the posted one, so a form
                // opened before an approval was recorded is still rejected; a missing reply or
                // record counts the same as a locked one.
                var existingRes = await _apiService.GetRehireEmployeeRequestById(Convert.ToInt32(model.MasterRequestCode));
                var existing = existingRes == null ? null : existingRes.Response;
                if (existing == null || existing.HaveAnyApproval || existing.MainType != 0 || existing.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new Status(false, WFCommonRes.MsgCantEditRequestHaveAction));
                }
                // The creator is copied from the stored record, so an edit cannot change who owns
                // the request.
                model.CreatedBy = existing.CreatedBy;
            }

            //Check Service End Date in Current Service
            if (model.WF_RehireEmployeeRequestNavigation.ContractExpiryDate < model.WF_RehireEmployeeRequestNavigation.ContractDate)
            {
                // Example: an expiry date one day before the contract date returns this message
                // before model-state validation runs; equal dates pass because the test is
                // strictly less-than.
                return Json(new Status(false, RehireEmployeeRes.ContractExpiryDateMustBeAfterContractDate));
            }

            //Check Model State
            if (!ModelState.IsValid)
            {
                return Json(new Status(false, GetModelError()));
            }
            #endregion

            string message = string.Empty;

            // The posted request type is replaced by this controller's type whenever that type is
            // non-zero.
            if (RequestTypeInt != 0) model.RequestTypeCode = RequestTypeInt;
            var workflowRes = false;
            //Create
            if (model.MasterRequestCode == null)
            {
                var createRes = await _apiService.AddRehireEmployeeRequest(model);
                if (!createRes.IsSucceded)
                {
                    return Json(new Status(false, createRes.Message));
                }
                // Failures return the API message at once, so workflowRes is true whenever
                // execution reaches the success message below.
                workflowRes = createRes.IsSucceded;
            }
            //Edit
            else
            {
                var updateRes = await _apiService.EditRehireEmployeeRequest(model);
                if (!updateRes.IsSucceded)
                {
                    return Json(new Status(false, updateRes.Message));
                }
                workflowRes = updateRes.IsSucceded;
            }


            message = ValidationMessageRes.SaveSuccessWithSendingEmail;



            // Reached only after a successful create or edit; the integer constant is cast back to
            // the enum.
            StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(new Status(workflowRes, message));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15592 })]
        public async Task<ActionResult> Delete(int id)
        {
            var status = false;
            var message = string.Empty;
            try
            {
                var res = await _apiService.RemoveRehireEmployeeRequest(id);
                if (res.IsSucceded)
                {
                    status = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Bll, "Delete Rehire Employee Request Error");
            }
            // Runs after success, failure and the exception path alike, because it sits outside
            // the try block.
            StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(new Status(status, message));
        }

        public async Task<ActionResult> GetEmployeeInfo(int employeeId)
        {
            var model = await _apiService.GetEmployeeInfo(employeeId);
            // The employee image is fetched separately by employee code and placed on the service
            // reply before the signatures partial is rendered.
            var getCodeRes = await GetEmployeeImage(model.Response.EmployeeCode);
            model.Response.UserImage = getCodeRes;
            return PartialView("_SignaturesEmployeeInfo", model.Response);
        }

        public async Task<ActionResult> GetEmployeeInfoForRehireRequest(int employeeId)
        {
            var model = await _apiService.GetEmployeeInfoForRehireRequest(employeeId);
            return PartialView("_EmployeeInfoForRehireRequest", model.Response);
        }


        #endregion

        #region Cancel

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15595 })]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            var message = string.Empty;
            var DestinationTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                #region Loading Data;
                //Load cancel data
                var cancelModel = new ApiMasterRequestsModel();
                // The cancel model is built from the request id, the current user, the client-side
                // time and its Hijri equivalent, then sent in one API call.
                cancelModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, DestinationTime, ERPWeb.Helper.DateUtilities.ConvertDateToHijri(DestinationTime));
                var res = await _apiService.CancelRequest(cancelModel);
                // A failed reply leaves status false and the message empty; only a success
                // triggers the hub call below.
                if (res.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
                #endregion
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Bll, "Cancel Rehire Employee Request Error");
            }
            if (status)
                StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(new Status(status, message));
        }
        #endregion

        #region Details
        public async Task<ActionResult> Details(int id)
        {
           var  model = (await _apiService.GetRehireEmployeeRequestDetails(id)).Response;
            // Ajax requests get the partial and other requests the full view, both built from the
            // same details model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model); 
            }
            return View(model);
        }
        #endregion
        #endregion
    }
}
