/*
 * Serves the signature screen for medical insurance register requests. It shows the index page,
 * fills a paged grid of signatures waiting on the current user, renders a signing partial for one
 * signature, and saves batches of approve or refuse decisions. Grid data comes from the workflow
 * API service and is kept in TempData, so paging calls without a new search reuse the last result
 * instead of calling the API again. The signing partial loads the request, its employee, the
 * relative types and the comment-mandatory flags into ViewBag. Saving stamps each row with client
 * time, Hijri date and user, posts it to the API, and notifies the workflow hub when at least one
 * row was saved. Private helpers build and fill email templates and send them to one employee.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using System.Web.Mvc;
using DataSourceRequest = Kendo.Mvc.UI.DataSourceRequest;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MedicalInsuranceRegisterRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixed request type for the whole controller; its integer form is used for the API
        /// header, the search filter and the request-type lookups.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.MedicalInsuranceRegisterRequest; //45;
        const int RequestTypeInt = (int)RequestTypeEnum;

        readonly IApiWorkFlowService _apiWorkFlowService;

        /// <summary>
        /// Stored in TempData and read with Peek, so reading does not mark the entry for removal
        /// and it outlives a single request; an unset entry reads as false.
        /// </summary>
        bool MedicalInsuranceRegisterRequestTrackIsOrdered
        {
            set => TempData["MedicalInsuranceRegisterRequestTrackIsOrdered"] = value;
            get => (bool)(TempData.Peek("MedicalInsuranceRegisterRequestTrackIsOrdered") ?? false);
        }

        /// <summary>
        /// The last signatures page fetched from the API, kept so later grid calls can serve it
        /// again; an unset entry reads as an empty PagingResult rather than null.
        /// </summary>
        PagingResult<ApiMasterRequestsSignatureModel> MedicalInsuranceRegisterSignaturesList
        {
            set => TempData["MedicalInsuranceRegisterSignaturesList"] = value;
            get => (PagingResult<ApiMasterRequestsSignatureModel>)(TempData.Peek("MedicalInsuranceRegisterSignaturesList") ?? new PagingResult<ApiMasterRequestsSignatureModel>());
        }

        public MedicalInsuranceRegisterRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Header data is set for this request type on the shared integration manager before
            // any action uses the service.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15097 })]
        public async Task<ActionResult> Index()
        {
            // A null API result shows the failure view before the permission check below runs.
            var requestTypeRes = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            if (requestTypeRes is null)
                return View(ApiResponseFailure);

            var requestType = requestTypeRes.Response;
            // These flags tell the view whether a comment is required when approving or refusing.
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedCommentMandatory = requestType.SignatureRefusedComentMandatory;

            MedicalInsuranceRegisterRequestTrackIsOrdered = false;

            // Privilege 15097 is checked again here; a user without it gets the UnAuthorized view
            // instead of the page.
            return CheckAuthorization(15097) ? View() : View(UnAuthorized);
        }

        public async Task<ActionResult> MedicalInsuranceRegisterRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // Example: the grid asks for page 3 with isSearch null, so the cached TempData result
            // is returned as it is, without a new API call; page 1 or any call with isSearch true
            // fetches again.
            if (request.Page != 1 && !isSearch.GetValueOrDefault())
            {
                return Json(ConvertPagingResultToDataSourceResult(MedicalInsuranceRegisterSignaturesList), JsonRequestBehavior.AllowGet);
            }


            // The search is always limited to the current user and this request type, overriding
            // whatever the client sent for these two fields.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // The API response is stored before the null check, and a null one is replaced with an
            // empty result so the grid still gets valid paging JSON.
            MedicalInsuranceRegisterSignaturesList = (await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel)).Response;

            if (MedicalInsuranceRegisterSignaturesList is null)
            {
                MedicalInsuranceRegisterSignaturesList = new PagingResult<ApiMasterRequestsSignatureModel>();
            }
            return Json(ConvertPagingResultToDataSourceResult(MedicalInsuranceRegisterSignaturesList), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15099, 15098 })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            // Builds the signature model from the signature id and the master request id, then
            // fills the ViewBag data the signing partial needs.
            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            #region MedicalInsuranceRegisterRequest

            var requestRes = await _apiWorkFlowService.GetMedicalInsuranceRequest(model.MasterRequestCode);

            var requestModel = requestRes.Response;
            // A MainType above 0 means the insurance details live on the parent request; they are
            // copied onto this request and the parent link is then cleared from the model put in
            // ViewBag.
            if (requestModel != null && requestModel.MainType > 0)
            {
                requestModel.MedicalInsuranceRequest = requestModel.ParentRequestNavigation.MedicalInsuranceRequest;
                requestModel.ParentRequestNavigation = null;
            }

            // Finds this signature among the request's signatures to take its step number; if none
            // matches, the step number is 0.
            var masterRequestSignature = requestModel.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);

            model.StepNumber = masterRequestSignature?.StepNumber ?? 0;

            // Whether the request's track is ordered.
            ViewBag.TrackIsOrdered = requestModel.TrackCodeNavigation.IsOrdered;
            ViewBag.RequestModel = requestModel;

            #endregion

            RelativeTypeRepository relativeTypeRepo = new RelativeTypeRepository(ConnectionString, CurrentLanguage);
            ViewBag.RelativeTypes = relativeTypeRepo.GetAll();

            EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // A request with no employee code looks up employee 0.
            var employeeInfo = employeeRepo.GetEmployeeInfo(requestModel.EmployeeCode.GetValueOrDefault());
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            // The comment-mandatory flags are read here straight from the WF_RequestType table
            // through Dapper, not from the API as in Index.
            var requestType = DAL.Base45.DapperDataLayer.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}").FirstOrDefault();
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;

            return PartialView(model);
        }

        /// <summary>
        /// Sends the template's subject and body to one employee, tagged with this request type,
        /// the request's track and its master request code, where a missing code becomes 0.
        /// </summary>
        void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, ApiMasterRequestsModel model)
        {
            var to = new List<EmployeeModel>() { employee };
            SendMailWithEmbeddedImagesAsync(RequestType.MedicalInsuranceRegisterRequest, model.TrackCode, to, subject: emailTemplate.Subject, body: emailTemplate.Body, masterRequestCode: model.MasterRequestCode.GetValueOrDefault());
        }

        #region MailBody

        // Please update the email tags in EmailTemplateController getTagList action when any of the entities properties changes
        private async Task<EmailTemplateModel> MailBody(ApiMasterRequestsModel model
            , byte emptype
            , EmployeeModel signatoryEmployee, EmployeeModel receiverUser
            , int? afterTrackEmailTemplateCode = null)
        {
            // The template level and the subject suffix both come from the current user's employee
            // record, not from the request's employee.
            EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var employee = employeeRepo.GetEmpInfoForEmailTemplate(CurrentUser.EmployeeCode.GetValueOrDefault());

            EmailTemplateRepository emailTemplateRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            EmailTemplateModel emailTemplate = new EmailTemplateModel();

            // emptype picks the template: 0 for add, 1 for approve, 2 for refuse; any other value
            // keeps the blank model created above.
            switch (emptype)
            {
                case 0: //add Empty
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateTypeGeneral.Add, (byte?)employee.LevelCode.GetValueOrDefault());
                    break;
                case 1: //approve Empty
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateTypeGeneral.Approve, (byte?)employee.LevelCode.GetValueOrDefault());
                    break;
                case 2: //Refuse Empty
                    emailTemplate = emailTemplateRepo.GetEmailTemplate((int)EmailTemplateTypeGeneral.Refuse, (byte?)employee.LevelCode.GetValueOrDefault());
                    break;
                default:
                    break;
            }

            //fill
            var requestRes = await _apiWorkFlowService.GetMedicalInsuranceRequest(model.MasterRequestCode);
            var requestModel = requestRes.Response;

            // A given template code replaces the template chosen by emptype.
            if (afterTrackEmailTemplateCode != null)
            {
                emailTemplate = emailTemplateRepo.GetById((int)afterTrackEmailTemplateCode.GetValueOrDefault());
            }

            MedicalInsuranceRegisterRequestFields fields = new MedicalInsuranceRegisterRequestFields();

            // With no status navigation the status fields are set to empty strings, so their tags
            // render blank instead of failing.
            if (model.MedicalInsuranceRequest.MedicalInsuranceRequestStatusCodeNavigation != null)
            {
                fields.MedicalInsuranceRequestStatusAr = model.MedicalInsuranceRequest.MedicalInsuranceRequestStatusCodeNavigation.Arabic_Name;
                fields.MedicalInsuranceRequestStatusEn = model.MedicalInsuranceRequest.MedicalInsuranceRequestStatusCodeNavigation.Name;
            }
            else
            {
                fields.MedicalInsuranceRequestStatusAr = string.Empty;
                fields.MedicalInsuranceRequestStatusEn = string.Empty;
            }

            // Example: a request dated 5 March 2024 gives "2024-03-05"; a missing date gives the
            // DateTime default, "0001-01-01".
            fields.RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");

            fields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            fields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            fields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            fields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;

            // The body is parsed as a Razor template with the fields object as its model, which
            // replaces the tags with the values set above.
            emailTemplate.Body = ERPWeb.Helper.ExtentionMethods.RazorParse(emailTemplate.Body, fields);

            if (emailTemplate.SubjectAppendCode != null)
            {
                string appendedText = string.Empty;

                // Only the two employee-name codes add text; any other code appends an empty
                // string, which leaves a trailing space on the subject.
                switch (emailTemplate.SubjectAppendCode.GetValueOrDefault())
                {
                    case (int)SubjectAppendItems.EmployeeNameAr:
                        appendedText = employee.Arabic_Name;
                        break;
                    case (int)SubjectAppendItems.EmployeeNameEn:
                        appendedText = employee.English_Name;
                        break;
                }

                emailTemplate.Subject = emailTemplate.Subject + " " + appendedText;
            }
            return emailTemplate;
        }

        #endregion

        #region Save Signature

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15099 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySuccess = false;
            // If any row still has no decision, the whole batch is rejected before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == (byte)RequestSignatureApprovedState.NoSelect))
            {
                return Json(new { success = false, error = ValidationMessageRes.SelectAnotherOption });
            }

            foreach (var requestSignature in lstRequestSignatureModel)
            {
                try
                {
                    // Client time is computed again for each row, so rows in one batch can carry
                    // slightly different times.
                    DateTime ClientTime = GetClientDateTime(DateTime.UtcNow);

                    // Stamps the row with the client date, its Hijri date-only form, the current
                    // user and this request type before it is posted.
                    requestSignature.SetFactorBeforeSaveSig(ClientTime, ClientTime.ConvertDateToHijri(GregorianHijriFormatsEnum.DateOnly), CurrentUser.UserCode, RequestTypeInt);
                    var saveSignatureRes = await _apiWorkFlowService.SaveSignature(requestSignature);
                    var reqModel = saveSignatureRes.Response;


                    // A failed API result only sets a flag; the loop goes on to the next row, as
                    // it does after a caught and logged exception.
                    if (!saveSignatureRes.IsSucceded)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySuccess = true;
                    }
                }
                catch (Exception ex1)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex1.ToString(), LogInterface.LogCategory.ControllerError, "Save  Medical Insurance Register Request Signature Error", false);
                }
            }
            // A batch with no row saved is reported as a failure, but a partial failure
            // still reports success so the rows that saved are not presented as lost.
            if (anyException && !anySuccess)
            {
                return Json(new { success = false, error = ValidationMessageRes.SaveFailed });
            }
            // Clients are notified whenever at least one row may have been saved; a batch with no
            // row saved returns before this.
            StartWorkFlowHub(RequestTypeEnum);

            // Success with some failed rows returns a message about errors in some rows; full
            // success returns the plain success-with-email message.
            if (anyException)
            {
                return Json(new { success = true, error = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }
            else
            {
                return Json(new { success = true, error = ValidationMessageRes.SaveSuccessWithSendingEmail });
            }
        }

        #endregion
    }
}
