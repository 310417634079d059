/*
 * Serves the hire-candidate workflow request screens: a paged grid, an add/edit form, saving,
 * details, delete and cancel. Each action delegates to the workflow API service, and the form also
 * looks up the foreign candidate through the recruitment API service and the position through a
 * local repository. The constructor tags the workflow service's integration manager with this
 * request type before any action runs. After a successful add, and after every delete or cancel
 * attempt, the code calls StartWorkFlowHub for the same request type. Results go back as Kendo
 * grid JSON, partial views, or JSON objects with Status and Message.
 */
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Personal;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class HireCandidateRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// The request type used for search filters, header data, saved models, track lookup and
        /// hub notifications; RequestTypeInt is the integer form the API models take.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.HireCandidateRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWFService;
        private readonly ERPWeb.Areas.Recruitment.IServices.IApiRecruitmentService _apiRECService;

        public HireCandidateRequestController(
            IApiWorkFlowService apiWFService,
            ERPWeb.Areas.Recruitment.IServices.IApiRecruitmentService apiRecService)
        {
            _apiWFService = apiWFService;
            _apiRECService = apiRecService;
            // Builds header data from the request type and sets it on the workflow service's
            // integration manager.
            _apiWFService._integrationManager.HeaderData =
                HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15460 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> HireCandidateRequest_Read(
            [DataSourceRequest] DataSourceRequest request,
            RequestSearch searchModel)
        {
            // Any user id and request type sent by the client are overwritten, so the grid
            // searches only the current user's requests of this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            // A null Response becomes an empty paging result, so the grid receives an empty data
            // set instead of a null.
            var responseResult =
                (await _apiWFService.GetSearchHireCandidateRequest(searchModel)).Response
                ?? new DALTATOArchitectureBase.Paging.PagingResult<HireCandidateRequestOutPutGridModel>();

            return Json(
                ConvertPagingResultToDataSourceResult(responseResult),
                JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15463, 15461 })]
        public async Task<ActionResult> Save(int? id, int? foreignerUserCode, int? newEmployeesRequestCode, string positionCode, int? applyForJobCode)
        {
            // One client-local timestamp feeds both the Gregorian and the Hijri date fields.
            var clientDateTime = GetClientDateTime(System.DateTime.UtcNow);
            string sectionCode = null;

            ApiMasterRequestsModel model;

            // A request id means edit: the stored request is loaded and stamped for editing.
            // Without an id, a new request is built from the query parameters.
            if (id.HasValue)
            {
                var modelResult = await _apiWFService.GetHireCandidateRequestDetails(id.GetValueOrDefault());
                model = modelResult.Response;
                model.SetFactoryBeforeEdit(
                    CurrentUser.UserCode,
                    clientDateTime,
                    clientDateTime.ConvertDateToHijri(),
                    CurrentLanguage);
                // Loads the candidate again to refresh the display name. The stored
                // ForeignerUserCode is replaced with the one returned, which is 0 if that value is
                // null.
                var foreignerUserResults = await _apiRECService.GetForeignerUserById(model.WF_HireCandidateRequest.ForeignerUserCode);
                // The section field can be edited only when the form was opened from a
                // new-employees request. Both branches apply this rule.
                ViewBag.EnableSectionCode = newEmployeesRequestCode.HasValue;
                model.WF_HireCandidateRequest.ForeignerUserCode = foreignerUserResults.Response.ForeignerUserCode.GetValueOrDefault();
                model.WF_HireCandidateRequest.SectionCode = model.WF_HireCandidateRequest.SectionCode;
                model.WF_HireCandidateRequest.PositionCode = model.WF_HireCandidateRequest.PositionCode;
                model.WF_HireCandidateRequest.ApplyForJobCode = model.WF_HireCandidateRequest.ApplyForJobCode;
                model.WF_HireCandidateRequest.ForeignerUserName =
                    CurrentLanguage == Languages.Arabic ? foreignerUserResults.Response.Arabic_Name : foreignerUserResults.Response.Name;
            }
            else
            {
                // If foreignerUserCode is missing, the lookup is made with 0.
                var foreignerUserResults = await _apiRECService.GetForeignerUserById(foreignerUserCode.GetValueOrDefault());
                var foreignerUser = foreignerUserResults.Response;

                // The position name comes from the local repository, which uses the controller's
                // connection string and language, not from either API service.
                var positionRepository = new PositionRepository(ConnectionString, CurrentLanguage);
                var position = positionRepository.GetById(positionCode);

                ViewBag.EnableSectionCode = newEmployeesRequestCode.HasValue;

                // The section code is set only for requests tied to a new-employees request.
                // Otherwise it stays null.
                if (newEmployeesRequestCode.HasValue)
                {
                    var sectionCodeResults = await _apiWFService.GetSectionCodeByNewEmployeesRequestCode(newEmployeesRequestCode.GetValueOrDefault());
                    sectionCode = sectionCodeResults.Response;
                }

                // The factory stamps the creator (user and employee codes) and both date forms.
                // Creating the child models in the next steps lets the partial view bind to them.
                model = ApiMasterRequestsModel.CreateFactory(
                    CurrentUser.UserCode,
                    CurrentUser.EmployeeCode,
                    clientDateTime,
                    clientDateTime.ConvertDateToHijri());
                model.AssignmentRequestNavigations = new AssignmentRequestModel();
                model.WF_HireCandidateRequest = new HireCandidateRequestModel();
                model.WF_HireCandidateRequest.ForeignerUserCode = foreignerUserCode.GetValueOrDefault();
                model.WF_HireCandidateRequest.SectionCode = sectionCode;
                model.WF_HireCandidateRequest.PositionCode = positionCode;
                // A missing applyForJobCode is stored as 0.
                model.WF_HireCandidateRequest.ApplyForJobCode = applyForJobCode.GetValueOrDefault();
                model.WF_HireCandidateRequest.ForeignerUserName =
                    CurrentLanguage == Languages.Arabic ? foreignerUser.Arabic_Name : foreignerUser.Name;
                model.WF_HireCandidateRequest.PositionName =
                    CurrentLanguage == Languages.Arabic ? position.Arabic_Name : position.Name;

                // Only users linked to an employee get a workflow track. For other users, the
                // track fields keep whatever the factory set.
                if (CurrentUser.EmployeeCode != null)
                {
                    var trackResults = await _apiWFService.GetEmployeeTrack(
                        CurrentUser.EmployeeCode.GetValueOrDefault(),
                        RequestTypeInt,
                        false);

                    model.TrackName = CurrentLanguage == Languages.Arabic
                        ? trackResults.Response.TrackName
                        : trackResults.Response.TrackNameEn;

                    // A null TrackId is stored as 0.
                    model.TrackCode = trackResults.Response.TrackId.GetValueOrDefault();
                }
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15463 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // The permission check result travels with the model to the API. It is computed before
            // validation, so it is set even when validation fails.
            model.ProvideWorkflowAtAnyTime = CheckAuthorization(1132);

            if (!ModelState.IsValid)
            {
                return Json(new { Status = false, Message = GetModelError() });
            }

            // Whether this is an add is decided by the missing MasterRequestCode before the call.
            // The request type is forced to this controller's type, whatever the client posted.
            var isAdd = !model.MasterRequestCode.HasValue;
            model.RequestTypeCode = RequestTypeInt;

            WebApiResponse<MasterRequestPostResponseModel> apiResults;

            if (model.MasterRequestCode != null)
            {
                apiResults = await _apiWFService.EditHireCandidateRequest(model, model.MasterRequestCode);
            }
            else
            {
                apiResults = await _apiWFService.AddHireCandidateRequest(model);
            }

            // On failure, the API's own message is shown when present. Otherwise the generic
            // save-failed text is shown.
            if (!apiResults.IsSucceded)
            {
                return Json(new
                {
                    Status = false,
                    Message = !string.IsNullOrEmpty(apiResults.Message) ? apiResults.Message : ValidationMessageRes.SaveFailed
                });
            }

            // Only a successful add triggers the hub; edits send no notification.
            if ((apiResults?.IsSucceded == true) && isAdd)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }

            // Success reports the API message when present. Otherwise it reports the default text
            // about saving and sending email.
            return Json(new
            {
                Status = apiResults.IsSucceded,
                Message = !string.IsNullOrEmpty(apiResults.Message)
                    ? apiResults.Message
                    : ValidationMessageRes.SaveSuccessWithSendingEmail
            });
        }

        public async Task<ActionResult> Details(int id)
        {
            var searchResults = await _apiWFService.GetHireCandidateRequestDetails(id);
            var model = searchResults.Response;
            // Loads the security users for the current user's location; the null-conditional
            // leaves ViewBag.SecurityUsers null if no result object comes back.
            var securityUsers = await _apiWFService.FindUsersByGroup(CurrentUser.LocationCode, CurrentUser.UserCode, null);
            ViewBag.SecurityUsers = securityUsers?.Response;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15462 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            string message;

            // An API failure and a thrown exception give different messages. Only exceptions are
            // logged.
            try
            {
                var deleteResult = await _apiWFService.RemoveHireCandidateRequest(id);
                if (deleteResult.IsSucceded)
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
            catch (System.Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Delete Hire Candidate Request Error", false);
            }

            // The hub is notified after every delete attempt, whether it succeeded, failed or
            // threw.
            StartWorkFlowHub(RequestTypeEnum);
            return Json(new { Status = status, Message = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15464 })]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            var message = string.Empty;

            var clientDateTime = GetClientDateTime(System.DateTime.UtcNow);
            try
            {
                var cancelModelResult = await _apiWFService.GetHireCandidateRequestWithOutSigById(id);
                var cancelModel = cancelModelResult.Response;
                var model = new ApiMasterRequestsModel();
                // The cancel model is built from the id and the current user and time, not from
                // the record loaded above.
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, clientDateTime.ConvertDateToHijri());
                var apiResult = await _apiWFService.CancelRequest(model);

                // If the API reports failure without throwing, the response has Status false and
                // an empty Message.
                if (apiResult.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (System.Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Cancel Hire Candidate Request Error", false);
            }

            // As with delete, the hub is notified on every cancel attempt. This JSON response also
            // allows GET.
            StartWorkFlowHub(RequestTypeEnum);
            return Json(new { Status = status, Message = message }, JsonRequestBehavior.AllowGet);
        }
    }
}
