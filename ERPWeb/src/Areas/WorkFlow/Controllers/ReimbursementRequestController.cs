/*
 * Manages reimbursement requests: the grid, details, signatures, an add/edit form, save, delete
 * and cancel. Reads are scoped to the current user and the reimbursement request type. The GET
 * Save either loads an existing request and decides whether it can be edited, or builds a new one
 * on the employee's track. The POST Save picks add or edit by whether MasterRequestCode is null.
 * Delete and Cancel wrap their API calls in try/catch and log exceptions. The workflow hub starts
 * after a successful add, delete or cancel, but not after an edit.
 */
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ReimbursementRequestController : WorkFlowBaseController
    {
        const RequestType RequestTypeEnum = RequestType.Reimbursement;
        const int RequestTypeInt = (int)RequestType.Reimbursement;
        private readonly IApiWorkFlowService _apiWFService;

        public ReimbursementRequestController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWFService = apiWorkFlowService;
            // Tags the integration manager's header data with the reimbursement request type for
            // the service calls this controller makes.
            _apiWFService._integrationManager.HeaderData =
                            DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #region Actions

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecPrivilegeRes.ReimbursementRequest })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> ReimbursementRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The current user and the request type replace whatever the client sent, so the grid
            // cannot list other users' requests.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResponse = await _apiWFService.GetSearchReimbursementRequest(searchModel);
            var response = apiResponse.Response;
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Details(int id)
        {
            var apiResponse = await _apiWFService.GetReimbursementRequestDetails(id);
            var model = apiResponse.Response;
            return PartialView(model);
        }

        public async Task<ActionResult> ReimbursementRequestSignatures(int id)
        {
            var apiResponse = await _apiWFService.GetMasterRequestsSignatures(id);
            var model = apiResponse.Response;
            return PartialView(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecPrivilegeRes.ReimbursementRequest_Add, SecPrivilegeRes.ReimbursementRequest_Edit })]
        public async Task<ActionResult> Save(int? id)
        {
            var today = GetClientDateTime( DateTime.UtcNow);
            ApiMasterRequestsModel model;
            if (id != null)
            {
                // For an existing request, a null EmployeeCode becomes 0, and the modification
                // fields are stamped with the client-local date and its Hijri form.
                var apiResponse = await _apiWFService.GetReimbursementRequestDetails(id??0);
                model = apiResponse.Response;

                model.EmployeeCode = model.EmployeeCode ?? 0;
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = today;
                model.ModificationDateHijri = Helper.DateUtilities.ConvertDateToHijri(today);
                // TrackName comes from the Arabic or English track name according to the UI
                // language.
                model.TrackName = CurrentLanguage == Languages.Arabic ? model.TrackCodeNavigation.TrackName : model.TrackCodeNavigation.TrackNameEn;
                // The form becomes read-only if the request has any approval, if MainType is not
                // 0, or if someone else created it. For example, a request created by user 12 and
                // opened by user 15 gets CantEdit = true.
                if (model.HaveAnyApproval || model.MainType != 0 || model.CreatedBy != CurrentUser.UserCode)
                {
                    model.CantEdit = true;
                }
                
            }
            else
            {
                // A new request starts as MainType.Request and NonApproved, with the creation and
                // request dates both set to today.
                model = new ApiMasterRequestsModel()
                {
                    MainType = (byte)MainType.Request,
                    DepartmentApproval = (byte)DepartmentApproval.NonApproved,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = today,
                    CreationDateHijri = Helper.DateUtilities.ConvertDateToHijri(today),
                    RequestDate = today,
                    RequestDateHijri = Helper.DateUtilities.ConvertDateToHijri(today)
                };

                model.EmployeeCode = CurrentUser.EmployeeCode ?? 0;
                
                // A user with no employee code gets the form with EmployeeCode 0, and the track
                // lookup is skipped.
                if (!CurrentUser.EmployeeCode.HasValue) return PartialView(model);

                var trackResponse = await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt, false);

                var track = trackResponse.Response;
                if (track != null)
                {
                    model.TrackName = track.TrackName;
                    // A track with no id is stored as track code 0.
                    model.TrackCode = track.TrackId??0;
                }
            }
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecPrivilegeRes.ReimbursementRequest_Add, SecPrivilegeRes.ReimbursementRequest_Edit })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {

            string message = string.Empty;
            // The attribute lets in either the add or the edit privilege. This check then requires
            // the specific one for the operation, decided by whether MasterRequestCode is null.
            var isAdd = model.MasterRequestCode == null;
            if (!CheckAuthorization(isAdd ? SecPrivilegeRes.ReimbursementRequest_Add : SecPrivilegeRes.ReimbursementRequest_Edit))
                return View(UnAuthorized);
            bool succeed = false;
            
            // Each attached document is given the request's code. On an add this code is null.
            if(model.ReimbursementRequest.Documents != null) {
                model.ReimbursementRequest.Documents.ForEach(p => p.MasterRequestCode = model.MasterRequestCode);
            }
                

            if (model.MasterRequestCode == null)
            {
                var apiResponse = await _apiWFService.AddReimbursementRequest(model);
                succeed = apiResponse.IsSucceded;
                message = apiResponse.Message;
            }
            else
            {
                var apiResponse = await _apiWFService.EditReimbursementRequest(model, model.MasterRequestCode ?? 0);
                succeed = apiResponse.IsSucceded;
                message = apiResponse.Message;
            }

            // After a successful add, the API message is replaced with the email-sent resource and
            // the hub starts. A successful edit keeps the API message and does not start the hub.
            if (succeed && isAdd)
            {
                message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail;
                StartWorkFlowHub((global::Models.Base.RequestType)RequestTypeInt);
            }
            // An empty message falls back to the generic failure or success resource.
            if (!succeed)
                return Json(new { Success = succeed, Message = string.IsNullOrEmpty(message) ? global::Models.Base.Resources.ValidationMessageRes.SaveFailed : message });
            return Json(new { Success = succeed, Message = string.IsNullOrEmpty(message) ? global::Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail : message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecPrivilegeRes.ReimbursementRequest_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            bool Succeed;
            string Message;
            try
            {
                var apiResponse = await _apiWFService.RemoveReimbursementRequest(id);
                var succeed = apiResponse.IsSucceded;
                Message = apiResponse.Message;
                // The API message is always replaced by the delete success or failure resource, so
                // it never reaches the client.
                if (succeed)
                {
                    Succeed = true;
                    Message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    Succeed = false;
                    Message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception e)
            {
                Succeed = false;
                Message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Reimbursement Request Error");
            }
            // The hub starts only after a successful delete; failures and exceptions just return
            // the message.
            if (Succeed)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }
            return Json(new { Success = Succeed, Message = Message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { SecPrivilegeRes.ReimbursementRequest })]
        public async Task<ActionResult> Cancel(int id)
        {
            String message = string.Empty;
            var today = GetClientDateTime(DateTime.UtcNow);
            bool succeed;

            try
            {
                var apiResponse = await _apiWFService.GetReimbursementRequest(id);
                var request = apiResponse.Response;

                ApiMasterRequestsModel model = new ApiMasterRequestsModel();
                // The cancel model is built from the id, the current user and today's date with
                // its Hijri form, then sent to CancelRequest.
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, today, Helper.DateUtilities.ConvertDateToHijri(today));

                var rsResponse = await _apiWFService.CancelRequest(model);

                succeed = rsResponse.IsSucceded;
            }
            catch (Exception e)
            {
                succeed = false;
                // Only the exception path sets a message (GeneralError). A plain API failure falls
                // back to SaveFailed.
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Cancel Reimbursement Request Error");
            }
            if (!succeed)
                return Json(new { Success = succeed, Message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
            if (succeed)
                StartWorkFlowHub((RequestType)RequestTypeInt);
            // On success the message is still empty, so the client gets the email-sent resource.
            return Json(new { Success = succeed, Message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccessWithSendingEmail : message });
        }

        #endregion

    }
}
