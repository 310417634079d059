/*
 * Handles signing of co-extracurricular activity requests in a workflow. Index checks permission
 * and shows the page. The Read action fills a Kendo grid with the logged-in user's signatures for
 * this request type through a paged API call. The GET Save action loads one request to build the
 * signing partial view. POST Save and SaveRequestSignatureLst stamp and save signatures, reload
 * the request and send notification mails; MailBody builds each mail and SendMail sends it. A
 * request with MainType above zero takes its activity details from its parent request before it is
 * used.
 */
using BLL.Base;
using DAL.Base45;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.AcademicDto;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BLL.Common;
using DALTATO.Integration.Dto;
using ERPWeb.Areas.CommWorkFlow;
using ERPWeb.Areas.WFAdmin;
using ERPWeb.WebModels;
using ERPWeb.Areas.MPSP;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    /// <summary>
    /// Request data and signature saves go through _apiWFAcademicService; employees, request-type
    /// settings and tracks come from _apiWorkFlowService.
    /// </summary>
    public class CoExtraCurricularActivitySignatureController : WorkFlowBaseController
    {
        #region Constructors
        private const RequestType RequestTypeEnum = RequestType.CoExtraCurricularActivityProgram;
        /// <summary>
        /// Request type number used as the search filter, in the integration header, in the
        /// signature stamp and in the request-type lookup; SendMail casts it to RequestType for the
        /// mail helper.
        /// </summary>
        private const int RequestTypeInt = 39;
        private readonly IApiWFAcademicService _apiWFAcademicService;

        private readonly IApiWorkFlowService _apiWorkFlowService;

        public CoExtraCurricularActivitySignatureController(IApiWFAcademicService apiWFAcademicService, IApiWorkFlowService apiWorkFlowService)
        {

            _apiWFAcademicService = apiWFAcademicService;
            _apiWorkFlowService = apiWorkFlowService;

            // Runs in the constructor, before any action, so the header built from the request
            // type number is already set on the academic service's integration manager when the
            // actions call that service.
            _apiWFAcademicService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Backed by TempData and read with Peek, so a read does not mark the entry for removal and
        /// the value carries across requests until it is overwritten; a missing or null entry reads
        /// as false.
        /// </summary>
        private bool CoExtraCurricularActivityRequestTrackIsOrdered
        {
            get { return (bool?)TempData.Peek("CoExtraCurricularActivityRequestTrackIsOrdered") ?? false; }
            set { TempData["CoExtraCurricularActivityRequestTrackIsOrdered"] = value; }
        }
        #endregion

        #region Actions

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            // Reset on every visit, before the permission check, so it is cleared even when the
            // user then gets the unauthorized view.
            CoExtraCurricularActivityRequestTrackIsOrdered = false;

            if (CheckAuthorization(3942))
                return View();
            return View(UnAuthorized);
        }

        /// <summary>
        /// Kendo grid read: the user id and request type are overwritten on the server, so the grid
        /// lists only the current user's signatures for this type whatever the client sent; Kendo
        /// paging is converted to the API's paging and back.
        /// </summary>
        public async Task<ActionResult> CoExtraCurricularActivitySignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var list = (await _apiWFAcademicService.GetRequestSignaturesByUser(searchModel)).Response;
            // A null response becomes an empty paging result, so the grid gets an empty list
            // instead of null.
            if (list == null)
                list = new DALTATOArchitectureBase.Paging.PagingResult<ApiMasterRequestsSignatureModel>();

            return Json(ConvertPagingResultToDataSourceResult(list), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);
            var reqResult = await _apiWFAcademicService.GetCoExtraCurricularActivityRequest(model.MasterRequestCode);
            ApiMasterRequestsModel request = reqResult.Response;
            // For a child request (MainType above zero) the activity record hangs off the parent,
            // so it is copied onto the request and the parent link is cleared; later code then
            // reads AcademicCoExtraCurricularActivity from the request itself.
            if (request != null && request.MainType > 0)
            {
                request.AcademicCoExtraCurricularActivity = request.ParentRequestNavigation.AcademicCoExtraCurricularActivity;
                request.ParentRequestNavigation = null;
            }

            var signature = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);

            // When no signature on the request has this id, the step number falls back to 0.
            model.StepNumber = signature?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            var currentEmployee = (await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault())).Response;
            ViewBag.EmployeeModel = currentEmployee;
            ViewBag.RequestModel = request;


            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ApiMasterRequestsSignatureModel model)
        {
            try
            {
                if (model.Approved != (byte)RequestSignatureTypes.NotApprovedYet)
                {
                    // The stamp uses the client's local time, converted from UtcNow, and stores it
                    // in both Gregorian and Hijri form together with the signing user's code.
                    var now = GetClientDateTime(DateTime.UtcNow);
                    model.SetFactorBeforeSaveSig(now, DateUtilities.ConvertDateToHijri(now), CurrentUser.UserCode, RequestTypeInt);

                    var result = await _apiWFAcademicService.SaveSignature(model);
                    var userId = result.Response;

                    bool isSucceded = false;
                    string messageToUser;

                    if (result.IsSucceded)
                    {

                        // The signing user's employee record provides the signatory names in every
                        // mail below.
                        var currentEmployee = (await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserTypeEnum.ERP, CurrentUser.UserCode)).Response;

                        // The request is read again after the save, so DepartmentApproval checked
                        // below is the value after this signature.
                        var reqResult = await _apiWFAcademicService.GetCoExtraCurricularActivityRequest(model.MasterRequestCode);
                        var request = reqResult.Response;
                        if (request != null && request.MainType > 0)
                        {
                            request.AcademicCoExtraCurricularActivity = request.ParentRequestNavigation.AcademicCoExtraCurricularActivity;
                            request.ParentRequestNavigation = null;
                        }


                        // Finds the security user code of the requester's employee record; it is
                        // null when there is no such user. Comparing it with CreatedBy tells
                        // whether the requester created the request themselves.
                        var userEmployeeCode = DapperDataLayer.Query<int?>(ConnectionString, string.Format(@"Select SecurityUserCode from SecurityUser where EmployeeCode ={0}", request.EmployeeCode.GetValueOrDefault()), null)
                            .FirstOrDefault();

                        var requestTypes = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;
                        // When the request type has notifications on, the requester always gets a
                        // mail whose template matches this decision.
                        if (requestTypes.SendEmailNotification)
                        {
                            var employeeRequest = (await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault())).Response;
                            var temp = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                            SendMail(employeeRequest, temp, (int)request.TrackCode);

                        }

                        // Once department approval is Approved, track-level mails are sent whether
                        // or not the request type has notifications on.
                        if (request.DepartmentApproval == (byte)RequestSignatureTypes.Approved)
                        {
                            ApiCompleteTrackModel track = (await _apiWorkFlowService.GetTrackById((int)request.TrackCode)).Response;

                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))
                            {

                                // With a null receiver, MailBody leaves the receiver names empty,
                                // because this mail goes to a plain address taken from the track.
                                var temp = await MailBody(request, model.Approved, currentEmployee, null);

                                var employeeRequest = new EmployeeModel() { EMail = track.SendEmailAfterTrack };

                                SendMail(employeeRequest, temp, (int)request.TrackCode);

                            }
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                            {
                                // The setting is a comma-separated list of user types; for example
                                // "3,7" sends one mail to the type-3 employee and one to the
                                // type-7 employee found for the requester. A non-numeric item
                                // makes int.Parse throw, and the outer catch then returns
                                // GeneralError.
                                var typeUsers = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (var type in typeUsers)
                                {
                                    var employeeRequest = (await _apiWorkFlowService.GetEmployeeByUserType(request.EmployeeCode.GetValueOrDefault(), type, null)).Response;
                                    var temp = await MailBody(request, model.Approved, currentEmployee, employeeRequest);
                                    SendMail(employeeRequest, temp, (int)request.TrackCode);
                                }
                            }
                        }

                        // On refusal the creator gets a separate mail only when the creator is not
                        // the requester's own user; otherwise the requester mail above already
                        // reached them.
                        if (model.Approved == (byte)RequestSignatureTypes.Refused)
                        {
                            if (!(userEmployeeCode != null && request.CreatedBy == userEmployeeCode)
                                && requestTypes.SendEmailNotification)
                            {
                                var employeeRequest = (await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserTypeEnum.ERP, request.CreatedBy)).Response;
                                var temp = await MailBody(request, model.Approved, currentEmployee, employeeRequest);

                                SendMail(employeeRequest, temp, (int)request.TrackCode);
                            }

                        }



                        // When the save reports a next signatory, that user gets the
                        // NotApprovedYet template. Otherwise an approval is final and the creator
                        // is told, on the same creator condition as for refusal. For example, an
                        // approval that returns userId 0 mails the creator the approved template.
                        if (userId != 0 && requestTypes.SendEmailNotification)
                        {

                            var nextEmployee = (await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserTypeEnum.ERP, userId)).Response;
                            var temp = await MailBody(request, (byte)RequestSignatureTypes.NotApprovedYet, currentEmployee, nextEmployee);

                            var employeeRequest = nextEmployee;
                            SendMail(employeeRequest, temp, (int)request.TrackCode);
                        }

                        else if(model.Approved == (byte)RequestSignatureTypes.Approved
                            && !(userEmployeeCode != null && request.CreatedBy == userEmployeeCode)
                            && requestTypes.SendEmailNotification)

                        {
                            var employeeRequest = (await _apiWorkFlowService.GetEmployeeByUserType(0, (int)UserTypeEnum.ERP, request.CreatedBy)).Response;
                            var temp = await MailBody(request, model.Approved, currentEmployee, employeeRequest);

                            SendMail(employeeRequest, temp, (int)request.TrackCode);
                        }


                        // Success is only reported after all mails; an exception while mailing
                        // goes to the catch and returns GeneralError, even though the signature is
                        // already saved.
                        isSucceded = true;
                        messageToUser = ValidationMessageRes.SaveSuccess;
                    }
                    else
                    {
                        isSucceded = false;
                        messageToUser = ValidationMessageRes.SaveFailed;
                    }

                    return Json(new { isSucceded, messageToUser });
                }
                return Json(new { isSucceded = false, messageToUser = ValidationMessageRes.SelectAnotherOption });
            }
            catch (Exception ex)
            {
                // Every exception is logged here and then falls through to the GeneralError reply
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.UI, "Save  CoExtraCurricularActivity Request Signature Error");
            }

            return Json(new { isSucceded = false, messageToUser = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Wraps the single recipient in a list and passes null for the portal and discount type,
        /// which this request type does not use.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate,int trackId)
        {
            List<EmployeeModel> employees = new List<EmployeeModel>() { employee };
            SendMailWithEmbeddedImageWFAcademic(RequestType: (RequestType)RequestTypeInt,
             trackId: trackId,
              employees: employees,
               requestPortal: null,
                discountType: null,
                 subject: emailTemplate.Subject,
                  body: emailTemplate.Body
                  );
        }

        /// <summary>
        /// Picks an email template by decision and by the requester's level, fills a field object
        /// from the request and the people involved, renders the body with Razor, and can append
        /// the requester's name to the subject. A decision outside the three handled values leaves
        /// a new empty template in place.
        /// </summary>
        private async Task<EmailTemplateModel> MailBody(ApiMasterRequestsModel model , byte emptype, EmployeeModel signatoryEmployee, EmployeeModel receiverUser)
        {
            // The requester is fetched again by EmployeeCode; a null LevelCode selects the level 0
            // template.
            var employeeResult = await _apiWorkFlowService.GetEmployeeInfo(model.EmployeeCode.GetValueOrDefault());
            var employee = employeeResult.Response;
            EmailTemplateRepository repository = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            EmailTemplateModel emailTemplate = new EmailTemplateModel();
            switch (emptype)
            {
                case (byte)RequestSignatureTypes.NotApprovedYet:
                    emailTemplate = repository.GetEmailTemplate((int)TrackEmailBodyTypeEnum.ExtraCurricularActivityPrepareTypeEN,
                        leveltype: employee.LevelCode.GetValueOrDefault());
                    break;

                case (byte)RequestSignatureTypes.Approved:
                    emailTemplate = repository.GetEmailTemplate((int)TrackEmailBodyTypeEnum.ExtraCurricularActivityApprovedTypeEN,
                        leveltype: employee.LevelCode.GetValueOrDefault());
                    break;

                case (byte)RequestSignatureTypes.Refused:
                    emailTemplate = repository.GetEmailTemplate((int)TrackEmailBodyTypeEnum.ExtraCurricularActivityRejectedTypeEN,
                        leveltype: employee.LevelCode.GetValueOrDefault());
                    break;



            }

            // Reads logistics, semester and budget fields from AcademicCoExtraCurricularActivity,
            // which is why callers move a parent's activity onto child requests before calling
            // this method.
            var tempObjWithField = new CoExtraCurricularActivityRequestFields() { LogisticAr=model.AcademicCoExtraCurricularActivity.LogisticCodeNavigation.Arabic_Name,
            LogisticEn =model.AcademicCoExtraCurricularActivity.LogisticCodeNavigation.Name,
            SemesterAr = model.AcademicCoExtraCurricularActivity.SemesterCodeNavigation.Arabic_Name,
            SemesterEn = model.AcademicCoExtraCurricularActivity.SemesterCodeNavigation.Name,
            DirectBudget = model.AcademicCoExtraCurricularActivity.DirectBudget,
            StudentsCount = model.AcademicCoExtraCurricularActivity.StudentsCount,
            TotalContactHours = model.AcademicCoExtraCurricularActivity.TotalContactHours,

            EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = model.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                PositionName = employee.PositionName,
                PositionNameAr = employee.PositionNameAr,
                EmployeeCode = employee.EmployeeCode.ToString(),

                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
            };

            // Renders the template body as a Razor view, with the field object as its model, so
            // the template's placeholders bind to these properties.
            emailTemplate.Body = emailTemplate.Body.RazorParse(tempObjWithField);

            // For example, a subject "S" with fullNameEn becomes "S" plus a space and the
            // requester's English name; any other code appends only the space.
            if (emailTemplate.SubjectAppendCode != null)
            {
                var appendText = string.Empty;
                switch (((SubjectAppendItems)(emailTemplate.SubjectAppendCode.Value)))
                {
                    case SubjectAppendItems.fullNameAr:
                        appendText = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.fullNameEn:
                        appendText = employee.English_Name;
                        break;
                }
                emailTemplate.Subject += " " + appendText;
            }

            return emailTemplate;
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> SaveRequestSignatureLst(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            var anyException = false;

            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // Rows left as NotApprovedYet are skipped silently and do not count as
                    // failures.
                    if (model.Approved != (byte)RequestSignatureTypes.NotApprovedYet)
                    {
                        var userId = 0;
                        var now = GetClientDateTime(DateTime.UtcNow);
                        model.SetFactorBeforeSaveSig(now, DateUtilities.ConvertDateToHijri(now), CurrentUser.UserCode, RequestTypeInt);
                        var result = await _apiWFAcademicService.SaveSignature(model);
                        userId = result.Response;

                        // A save that reports failure marks the batch as failed, just as an
                        // exception does.
                        if (result.IsSucceded)
                        {
                            // Looks up the signatory with user type 15, where the single save
                            // passes UserTypeEnum.ERP.
                            var currentUser = (await _apiWorkFlowService.GetEmployeeByUserType(0, 15, CurrentUser.UserCode)).Response;

                            var reqResult = await _apiWFAcademicService.GetCoExtraCurricularActivityRequest(model.MasterRequestCode);
                            var request = reqResult.Response;
                            if (request != null && request.MainType > 0)
                            {
                                request.AcademicCoExtraCurricularActivity = request.ParentRequestNavigation.AcademicCoExtraCurricularActivity;
                                request.ParentRequestNavigation = null;
                            }

                            // As in the single save, the requester is mailed only when the request
                            // type has notifications on, and the creator only when the creator is
                            // not the requester's own user.
                            var userEmployeeCode = DapperDataLayer.Query<int?>(ConnectionString, "Select SecurityUserCode from SecurityUser where EmployeeCode = @EmployeeCode", new Dictionary<string, object> { { "EmployeeCode", request.EmployeeCode.GetValueOrDefault() } }).FirstOrDefault();
                            var requestTypes = (await _apiWorkFlowService.GetRequestType(RequestTypeInt)).Response;
                            // Computed once per row and used for both the refusal mail and the
                            // final-approval mail below.
                            bool notifyCreator = !(userEmployeeCode != null && request.CreatedBy == userEmployeeCode) && requestTypes.SendEmailNotification;
                            EmployeeModel employeeRequest;
                            EmailTemplateModel temp;
                            if (requestTypes.SendEmailNotification)
                            {
                                employeeRequest = (await _apiWorkFlowService.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault())).Response;
                                temp = await MailBody(request, model.Approved, currentUser, employeeRequest);

                                SendMail(employeeRequest, temp, (int)request.TrackCode);
                            }


                            if (model.Approved == (byte)RequestSignatureTypes.Refused && notifyCreator)
                            {
                                employeeRequest = (await _apiWorkFlowService.GetEmployeeByUserType(0, 15, request.CreatedBy)).Response;
                                temp = await MailBody(request, model.Approved, currentUser, employeeRequest);
                                SendMail(employeeRequest, temp, (int)request.TrackCode);
                            }

                            // Same order as the single save: a next signatory takes precedence,
                            // and the creator is only mailed when there is none.
                            if (userId != 0 && requestTypes.SendEmailNotification)
                            {

                                employeeRequest = (await _apiWorkFlowService.GetEmployeeByUserType(0, 15, userId)).Response;
                                temp=await MailBody(request, (byte)RequestSignatureTypes.NotApprovedYet, currentUser, employeeRequest);

                                SendMail(employeeRequest, temp, (int)request.TrackCode);
                            }
                            else if (model.Approved == (byte)RequestSignatureTypes.Approved && notifyCreator)
                            {
                                employeeRequest = (await _apiWorkFlowService.GetEmployeeByUserType(0, 15, request.CreatedBy)).Response;
                                temp = await MailBody(request, model.Approved, currentUser, employeeRequest);

                                SendMail(employeeRequest, temp, (int)request.TrackCode);
                            }
                        }

                        else
                            anyException = true;
                    }

                }
                catch (Exception ex)
                {
                    // The exception is logged and the loop goes on with the next row.
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.UI, "Save  Co-Extra Curricular Activity Request Signature Error");
                }


            }

            // Reply rules: a single-row list that failed gets SaveFailed. Any failure in a longer
            // list still reports success, with the some-rows-failed message; for example, one
            // failure among three rows gives isSucceded true. An empty list returns SaveSuccess.
            if (anyException && lstRequestSignatureModel.Count == 1)
                return Json(new { isSucceded = false, messageToUser = ValidationMessageRes.SaveFailed });

            if (anyException)
                return Json(new { isSucceded = true, messageToUser = ValidationMessageRes.SaveSuccessWithErrorinSomeRows });


            return Json(new { isSucceded = true, messageToUser = ValidationMessageRes.SaveSuccess });
        }

        #endregion
    }
}
