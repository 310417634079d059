/*
 * An MVC controller for workflow requests of request type 47, for medical insurance cancellation,
 * passes each action to the injected IApiWorkFlowService and returns JSON or partial views. Grid
 * reads, form loading, saving, deleting, cancelling and the details views each call the service
 * once or twice and shape the reply. Saving validates first, then adds or edits through the
 * service, then syncs attachments on disk, and notifies the workflow hub only for new requests.
 * Attachments live under the branch's WorkFlowFolder in a folder named by the request type padded
 * to three digits and the request code padded to seven.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Attendance.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MedicalInsuranceCancelRequestController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.MedicalInsuranceCancel;
        /// <summary>
        /// Numeric request type, used for the header data, search, track lookup and saved model,
        /// and as the folder segment, where format 000 gives 047.
        /// </summary>
        private const int RequestTypeInt = 47;

        private readonly IApiWorkFlowService _apiWFService;
        public MedicalInsuranceCancelRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Sets the header data on the injected service's integration manager from the request
            // type when the controller is built, before any action calls the service.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOPermissionAction(new int[] { 15120 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> MedicalInsuranceCancelRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Overwrites any client-sent user and request type so the grid shows only the current
            // user's requests of this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // A null main type becomes 0.
            searchModel.SrchMainType = (byte)(searchModel.SrchMainType.GetValueOrDefault());
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var apiresult = (await _apiWFService.GetSearchMedicalInsuranceRequest(searchModel)).Response;

            // A null response becomes an empty paging result, so the grid gets an empty data set
            // instead of null.
            if (apiresult == null)
                apiresult = new PagingResult<MedicalInsuranceRequestOutPutGridModel>();

            return Json(
                ConvertPagingResultToDataSourceResult(apiresult)
                , JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(new int[] { 15121, 15122 })]
        public async Task<ActionResult> Save(int? id)
        {
            // Converts UTC to client time; this one value feeds both the Gregorian and the Hijri
            // date on the model.
            var representativeDate = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model;
            if (id != null)
            {
                // Edit path: loads the stored request, then SetFactoryBeforeEdit stamps it with
                // the current user, both dates and the language.
                model = (await _apiWFService.GetMedicalInsuranceRequest(id)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, representativeDate, representativeDate.ConvertDateToHijri(), CurrentLanguage);
            }
            else
            {
                // New request path: builds a fresh model for the current user and employee, with
                // an empty insurance request and family list so the form has objects to bind.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, representativeDate, representativeDate.ConvertDateToHijri());
                model.MedicalInsuranceRequest = new MedicalInsuranceRegisterRequestModel();
                model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers = new List<MedicalInsuranceRequestFamilyMemberModel>();
                // A user with no employee code gets the form back at once, with no track and
                // without ViewBag.RelativeTypes.
                if (CurrentUser.EmployeeCode == null)
                    return PartialView(model);

                WebApiResponse<ApiTrackModel> apiTrakResult = await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt, false);

                if (apiTrakResult != null && apiTrakResult.Response != null)
                {
                    model.TrackName = apiTrakResult.Response.TrackName;
                    // A missing track id becomes 0.
                    model.TrackCode = apiTrakResult.Response.TrackId.GetValueOrDefault();
                }
            }

            // Relative types are loaded into ViewBag for the family member part of the view.
            var repo = new RelativeTypeRepository(ConnectionString, CurrentLanguage);
            ViewBag.RelativeTypes = repo.GetAll();
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(new int[] { 15124 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {

            #region Validation

            // An edit goes through only if the stored request exists, has no approval, has
            // MainType 0 and was created by the current user; otherwise it is refused with the
            // can't-edit message.
            if (model.MasterRequestCode != null)
            {
                var storedRequest = (await _apiWFService.GetMedicalInsuranceRequest(model.MasterRequestCode)).Response;
                if (storedRequest == null ||
                storedRequest.HaveAnyApproval ||
                storedRequest.MainType != 0 ||
                storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(Tuple.Create(false, WFCommonRes.MsgCantEditRequestHaveAction));
                }
            }

            // Each family member needs Name, Arabic_Name and IdNumber; the checks run in that
            // order and the first failing one sets the message.
            if (model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers != null)
            {
                if (model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers.Any(p => p.Name == null))
                {
                    return Json(Tuple.Create(false, WFCommonRes.NameRequired));
                }
                if (model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers.Any(p => p.Arabic_Name == null))
                {
                    return Json(Tuple.Create(false, WFCommonRes.Arabic_NameRequired));
                }
                if (model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers.Any(p => p.IdNumber == null))
                {
                    return Json(Tuple.Create(false, MedicalInsuranceRegisterRequestRes.IdNumberRequired));
                }
            }
         
            // Model state is checked only after the family member checks, so those messages come
            // first.
            if (!ModelState.IsValid)
                return Json(Tuple.Create(false, GetModelError()));

            // For status codes 2 and 3 only, family members must have distinct ID numbers.
            // Example: IDs A, A, B give 2 distinct against a count of 3, so the save is refused.
            if (model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers != null
                && (model.MedicalInsuranceRequest.MedicalInsuranceRequestStatusCode == 3
                || model.MedicalInsuranceRequest.MedicalInsuranceRequestStatusCode == 2))
            {
                if (model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers.Select(p => p.IdNumber).Distinct().Count()
                    != model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers.Count())
                    return Json(Tuple.Create(false, MedicalInsuranceRegisterRequestRes.MsgCantAddMoreThanFamilyMembersBysameIdNumber));

            }

            #endregion


            string oldPath = string.Empty;
            // Captured before the add call fills in MasterRequestCode, so it still marks a new
            // request later on.
            bool isAdd = model.MasterRequestCode == null;

            model.RequestTypeCode = RequestTypeInt;
            WebApiResponse<MasterRequestPostResponseModel> apiResult;

            if (model.MasterRequestCode != null)
            {
                if (model.MedicalInsuranceRequest.MedicalInsuranceRequestStatusCode == 3
                    || model.MedicalInsuranceRequest.MedicalInsuranceRequestStatusCode == 2)
                {
                    // On edit with status 2 or 3, each family member gets the existing master
                    // request code so it links to that request.
                    model.MedicalInsuranceRequest.MedicalInsuranceRequestFamilyMembers?.ForEach(p =>
                    {
                        p.MasterRequestCode = (int)model.MasterRequestCode;
                    });
                }

                 apiResult = await _apiWFService.EditMedicalInsuranceRequest(model, model.MasterRequestCode);
            }
            else
            {
                apiResult = await _apiWFService.AddMedicalInsuranceRequest(model);

            }

            // A failed API call returns its message before any attachment is touched or the hub is
            // notified.
            if (!apiResult.IsSucceded)
            {
                return Json(Tuple.Create(false, apiResult.Message));
            }
            if (isAdd)
                model.MasterRequestCode = apiResult.Response?.MasterRequestCode;
          

            if (model.WfMasterRequestsFiles?.Any() == true)
            {

                foreach (var attachFile in model.WfMasterRequestsFiles)
                {
                    // Each listed attachment is saved by AttachmentHelper to the path built by
                    // GetWorkFlowPathAttachment, which also returns the old path through oldPath.
                    AttachmentHelper.SaveRequestFile(GetWorkFlowPathAttachment(attachFile.FileName, model.MasterRequestCode.GetValueOrDefault(), (RequestType)RequestTypeInt, out oldPath), oldPath, attachFile.FileName);
                }
                // Request folder, for example {WorkFlowFolder}/047/0000123 for request 123.
                var dir = new DirectoryInfo(Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/{RequestTypeInt:000}/{model.MasterRequestCode.GetValueOrDefault():0000000}"));
                // Files in the folder that are not named in the submitted list are deleted, so the
                // folder matches the list. This runs only when the list has entries, so an empty
                // list leaves existing files in place.
                foreach (FileInfo file in dir.GetFiles())
                {
                    if (!model.WfMasterRequestsFiles.Where(p => p.FileName == file.Name).Any())
                    {
                        file.Delete();
                    }
                }

            }
            // The workflow hub is started only for new requests, not for edits.
            if (isAdd)
                StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(Tuple.Create(apiResult.IsSucceded, ValidationMessageRes.SaveSuccessWithSendingEmail));


        }

        [HttpPost]
        [DALTATOPermissionAction(new int[] { 15123 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            string message;

            try
            {
                // Files are removed only after the API reports a successful delete.
                var res = await _apiWFService.RemoveMedicalInsuranceRequest(id);
                if (res.IsSucceded)
                {

                    DeleteRequestFile(id);

                    status = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }

                else
                {
                    status = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Medical Insurance Cancel Request Error");
            }

            // The hub is notified only after a successful delete.
            if (status)
                StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(Tuple.Create(status, message));
        }
        private void DeleteRequestFile(int? requestCode)
        {

            // Uses the same folder layout as Save: the request type padded to three digits, then
            // the code padded to seven. A null code gives 0000000.
            var directory = Path.Combine(Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/{RequestTypeInt:000}/"),
                                   requestCode.GetValueOrDefault().ToString("0000000"));

            if (Directory.Exists(directory))
            {
                // A recursive delete removes the folder together with every file and subfolder in
                // it.
                Directory.Delete(directory, true);
            }

        }
        [HttpPost]
        [DALTATOPermissionAction(new int[] { 15125 })]
        public async Task<ActionResult> Cancel(int id)
        {
            var representativeDate = GetClientDateTime(DateTime.UtcNow);
            var status = false;
            var message = string.Empty;

            try
            {
                var model = (await _apiWFService.GetMedicalInsuranceWithOutSigById(id)).Response;

                var newRequestModel = new ApiMasterRequestsModel();
                // Builds a new cancel request that points to request id, stamped with the current
                // user and the client's Gregorian and Hijri dates.
                newRequestModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode,
                                                    representativeDate, representativeDate.ConvertDateToHijri());
                
                var res = await _apiWFService.CancelRequest(newRequestModel);
                // Status and message come straight from the API result.
                status = res.IsSucceded;
                message = res.Message;
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Cancel Medical Insurance Cancel Request Error");
            }
            if (status)
                StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(Tuple.Create(status, message));
        }
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {

            // Loads the request's signature records into the _RequestSignaturesStatus partial.
            var viewModel = (await _apiWFService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", viewModel);
        }

        public async Task<ActionResult> Details(int id)
        {
            var items = (await _apiWFService.GetMedicalInsuranceRequestDetails(id)).Response;
            // For a request with MainType above 0, the insurance details are taken from its parent
            // request, and the parent navigation is then cleared on the model passed to the view.
            if (items != null && items.MainType > 0)
            {
                items.MedicalInsuranceRequest = items.ParentRequestNavigation.MedicalInsuranceRequest;
                items.ParentRequestNavigation = null;
            }
            // Relative types are loaded for the details view, as in the GET Save.
            var repo = new RelativeTypeRepository(ConnectionString, CurrentLanguage);
            ViewBag.RelativeTypes = repo.GetAll();
            return PartialView(items);
        }
    }
}
