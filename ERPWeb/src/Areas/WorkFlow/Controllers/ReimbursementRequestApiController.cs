/*
 * Handles reimbursement workflow requests in the MVC front end. Each action checks the user's
 * permissions, fills request models with the current user and client-local dates, and passes
 * reads, saves, deletes and cancellations to the injected ApiWorkFlowService. Results come back as
 * partial views or as JSON objects with a status and a message. The constructor sets the service's
 * integration header from the reimbursement request type before any action runs. Successful adds,
 * deletes and cancels call StartWorkFlowHub with that same type.
 */
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    using System;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    using BLL.Base;
    using ERPWeb.Helper;
    using Kendo.Mvc.UI;
    using Resources = global::Models.Base.Resources;

    public class ReimbursementRequestApiController : WorkFlowBaseController
    {
        const global::Models.Base.RequestType RequestTypeEnum = global::Models.Base.RequestType.ReimbursementRequest;
        /// <summary>
        /// Integer form of the request type. It builds the integration header, filters searches and
        /// selects the employee's track.
        /// </summary>
        const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly ApiWorkFlowService _apiWFService;

        public ReimbursementRequestApiController(Helper.ApiWorkFlowService apiWorkFlowService)
        {
            _apiWFService = apiWorkFlowService;
            // Set in the constructor so the header is already on the shared service when any
            // action below calls it.
            _apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #region Views
        [Audit]
        public ActionResult Index()
        {
            if (CheckAuthorization(SecurityOperation.ReimbursementRequest))
            {
                return View();
            }
            return View(UnAuthorized);
        }
        #endregion

        #region Read
        public async Task<ActionResult> ReimbursementRequest_Read([DataSourceRequest] DataSourceRequest request,
            global::Models.WorkFlow.RequestSearch searchModel)
        {
            // These fields overwrite whatever the client posted, so the grid search is always
            // filtered by the signed-in user's code and this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            // Kendo's page, sort and filter request is converted to the service's paging format,
            // and the paged result is converted back for the grid. AllowGet is needed because the
            // grid can read over GET.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var pageData = (await _apiWFService.GetSearchReimbursementRequest(searchModel)).Response;
            return Json(ConvertPagingResultToDataSourceResult(pageData), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Details
        public async Task<ActionResult> Details(int id)
        {
            var request = (await _apiWFService.GetReimbursementRequestDetails(id)).Response;
            return PartialView(request);
        }

        public async Task<ActionResult> ReimbursementRequestSignatures(int id)
        {
            var signatures = (await _apiWFService.GetMasterRequestsSignatures(id)).Response;
            return PartialView(signatures);
        }
        #endregion

        #region Save
        /// <summary>
        /// A value in id opens an existing request for editing. A null id builds a blank request
        /// for the current user.
        /// </summary>
        public async Task<ActionResult> Save(int? id)
        {
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model;
            if (id.HasValue)
            {
                model = (await _apiWFService.GetReimbursementRequestDetails(id.Value)).Response;
                // A missing employee code is stored as 0, which is the same default a new request
                // uses.
                model.EmployeeCode = model.EmployeeCode is null ? 0 : model.EmployeeCode;
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.TrackName = CurrentLanguage == global::Models.Base.Languages.Arabic ? model.TrackCodeNavigation.TrackName : model.TrackCodeNavigation.TrackNameEn;
                // Editing is locked if any approval exists, if MainType is not 0, or if someone
                // else created the request. For example, a request created by user 5 and opened by
                // user 7 gets CantEdit set to true.
                if (model.HaveAnyApproval || model.MainType != 0 || model.CreatedBy != CurrentUser.UserCode)
                {
                    model.CantEdit = true;
                }
            }
            else
            {
                model = new global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel
                {
                    MainType = 0,
                    DepartmentApproval = 0,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = clientDateTime,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime),
                    RequestDate = clientDateTime,
                    RequestDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime)
                };

                // A user with no employee code gets 0 and no track lookup, so TrackName and
                // TrackCode stay unset.
                model.EmployeeCode = CurrentUser.EmployeeCode ?? 0;
                if (CurrentUser.EmployeeCode.HasValue)
                {
                    var trackApiResponse = (await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt)).Response;
                    if (trackApiResponse != null)
                    {
                        model.TrackName = CurrentLanguage == global::Models.Base.Languages.Arabic ? trackApiResponse.TrackName : trackApiResponse.TrackNameEn;
                        // A null TrackId is stored as track 0.
                        model.TrackCode = trackApiResponse.TrackId ?? 0;
                    }
                }
            }
            return PartialView(model);
        }

        [HttpPost]
        public async Task<ActionResult> Save(global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model)
        {
            if (!CheckAuthorization(SecurityOperation.AddEditReimbursementRequest))
                return View(UnAuthorized);

            // Set from the server-side permission check, so any value posted by the client is
            // replaced.
            model.ProvideWorkflowAtAnyTime = CheckAuthorization(SecurityOperation.ProvideWorkflowAtAnyTime);

            string message = string.Empty;

            // A null MasterRequestCode means add; any value means edit that request.
            bool isAdd = model.MasterRequestCode == null;
            bool result = false;
            if (model.ReimbursementRequest.Documents != null)
            {
                // Every attached document gets the parent code. When adding, that code is still
                // null.
                model.ReimbursementRequest.Documents.ForEach(p => p.MasterRequestCode = model.MasterRequestCode);
            }

            if (model.MasterRequestCode == null)
            {
                var addResult = await _apiWFService.AddReimbursementRequest(model);
                result = addResult.IsSucceded;
                message = addResult.Message;
            }
            else
            {
                var editResult = await _apiWFService.EditReimbursementRequest(model, model.MasterRequestCode.Value);
                result = editResult.IsSucceded;
                message = editResult.Message;
            }
            // Only a successful add replaces the service's message with the email-sending success
            // text and starts the hub. Edits keep the service's message and do not notify the hub.
            if (result && isAdd)
            {
                message = Resources.ValidationMessageRes.SaveSuccessWithSendingEmail;
                StartWorkFlowHub(RequestTypeEnum);
            }

            // An empty message falls back to a generic failure text or a generic success text,
            // depending on the result.
            if (!result)
                return Json(new { status = result, message = string.IsNullOrEmpty(message) ? Resources.ValidationMessageRes.SaveFailed : message });
            else
                return Json(new { status = result, message = string.IsNullOrEmpty(message) ? Resources.ValidationMessageRes.SaveSuccessWithSendingEmail : message });
        }
        #endregion

        #region Delete
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CheckAuthorization(SecurityOperation.DeleteReimbursementRequest))
                return View(UnAuthorized);
            bool result;
            string message;
            try
            {
                // The service's own message is read but then replaced by the fixed delete-success
                // or delete-failure resource text.
                var serverResult = (await _apiWFService.RemoveReimbursementRequest(id));
                result = serverResult.IsSucceded;
                message = serverResult.Message;
                if (result)
                {
                    result = true;
                    message = Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    result = false;
                    message = Resources.ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                result = false;
                message = Resources.ValidationMessageRes.GeneralError;

                // Exceptions are logged and returned as a GeneralError JSON response instead of
                // being thrown.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Reimbursement Request Error");
            }

            // The workflow hub is notified only after a successful removal.
            if (result)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { status = result, message });
        }
        #endregion

        #region Cancel
        [HttpPost]
        public async Task<ActionResult> Cancel(int id)
        {
            // Cancelling needs only the ReimbursementRequest permission, which is the same one
            // that guards Index.
            if (!CheckAuthorization(SecurityOperation.ReimbursementRequest))
                return View(UnAuthorized);
            string message = string.Empty;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            bool result;
            try
            {
                var request = (await _apiWFService.GetReimbursementRequest(id)).Response;

                global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel model = new global::Models.WorkFlow.ApiDto.ApiMasterRequestsModel();
                // Fills the model with the request id, the cancelling user and the Gregorian and
                // Hijri client dates the service expects.
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                var serverResult = await _apiWFService.CancelRequest(model);
                var hasAnyApprovalSend = serverResult.IsSucceded;
                // The cancel call's IsSucceded decides the outcome. On success the message stays
                // empty, so the default success text is returned.
                result = hasAnyApprovalSend;
            }
            catch (Exception ex)
            {
                result = false;
                message = Resources.ValidationMessageRes.GeneralError;

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Reimbursement Request Error");
            }
            // A failed cancel that threw no exception has an empty message, so it reports
            // SaveFailed. A thrown exception reports GeneralError instead.
            if (!result)
                return Json(new { status = result, message = string.IsNullOrEmpty(message) ? Resources.ValidationMessageRes.SaveFailed : message });
            else
            {
                if (result)
                {
                    StartWorkFlowHub(RequestTypeEnum);
                }
                return Json(new { status = result, message = string.IsNullOrEmpty(message) ? Resources.ValidationMessageRes.SaveSuccessWithSendingEmail : message });
            }
        }
        #endregion
    }
}
