/*
 * Serves the promotion request workflow screens: listing, create and edit, delete, cancel, HR
 * confirmation, detail and report views, salary and condition grids, and bulk creation from
 * appraisal results. A save runs authorization and editability checks and effect-date and overlap
 * validation. It then opens one TransactionScope that writes the request through
 * SavePromotionRequest, builds approver rows from the track in SaveRequestSignatures and stores
 * the attachment. SaveRequestSignatures is shared by Save, Cancel and the appraisal import, and
 * hands back by ref the approvers to mail and the user ids to notify. Email, push notification and
 * audit logging run only after the scope commits; the last two run on background threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using AutoMapper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using OfficeOpenXml;
using ERPWeb.Helper;

using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using Models.Common;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using Models.Personal;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOWebClients;
using LookupRepository = BLL.WorkFlow.LookupRepository;


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class PromotionRequestController : WorkFlowBaseController
    {

        /// <summary>
        /// RequestTypeInt is the numeric key passed to every repository and helper that needs the
        /// request type: request-type settings, track lookup, signature links, notification
        /// templates and the three-digit attachment folder name built in SaveAttachment.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.PromotionRequest;
        const int RequestTypeInt = (int)RequestType.PromotionRequest;
        #region ViewActions

        /// <summary>
        /// The list page needs the ViewAll workflow privilege. ViewBag.RequestTypeRepoPrint carries
        /// the print settings of this request type to the view.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.ViewAll))
                return View(UnAuthorized);

            RequestTypeRepository reqRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            ViewBag.RequestTypeRepoPrint = reqRepo.GetRequestTypeRepoPrint(RequestTypeInt);
            return View();
        }


        /// <summary>
        /// Kendo grid read. The grid's paging and sorting are converted to the repository's paging
        /// request, and the page items and total count go back as a DataSourceResult.
        /// </summary>
        public ActionResult PromotionRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // SrchUserId is overwritten with the signed-in user's code whatever the client sent,
            // so the search runs for the current user.
            searchModel.SrchUserId = CurrentUser.UserCode;

            PromotionRequestRepository repo = new PromotionRequestRepository(ConnectionString, CurrentLanguage);
            var allData = repo.GetAll(searchModel, ConvertDataSourceRequestToPagingRequest(request));

            var result = new DataSourceResult()
            {
                Data = allData.Items,
                Total = allData.Count
            };
            return Json(result, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// The GET form serves both cases: a null id means a new request and needs the Add
        /// privilege, and any id means edit and needs the Edit privilege.
        /// </summary>
        public ActionResult Save(int? id)
        {

            if (!CheckAuthorization((int)(id != null ? WorkFlowPrivileges.Edit : WorkFlowPrivileges.Add)))
                return View(UnAuthorized);


            PromotionRequestModel entity;
            PromotionRequestRepository promotionRequestRepository = new PromotionRequestRepository(ConnectionString, CurrentLanguage);
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);


            // On edit, the stored request is loaded and stamped with the current user and client
            // time as modifier. The display fields for position, level, location, section and
            // hiring date are then refreshed from the employee's present record, not from the
            // values kept with the request.
            if (id != null)
            {
                entity = promotionRequestRepository.GetById(id.GetValueOrDefault());
                entity.ModifiedBy = CurrentUser.UserCode;
                entity.ModificationDate = clientDateTime;
                entity.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                EmployeeModel employeeData = employeeRepo.GetDetails(entity.EmployeeCode);
                entity.PositionName = employeeData.PositionName;
                entity.LevelName = employeeData.LevelName;
                entity.LocationName = employeeData.LocationName;
                entity.OldSectionCode = employeeData.SectionName;
                entity.HiringDate = employeeData.HiringDate;
                entity.HiringDateHijri = employeeData.HiringDateHijri;


                // GetDetails is read separately from GetById because the editability check needs
                // HaveAnyApproval, MainType and CreatedBy from it.
                PromotionRequestModel employeeHasRequests =
                    promotionRequestRepository.GetDetails(id.GetValueOrDefault());

                // CantEdit uses the same three conditions that the POST Save rejects: any approval
                // recorded, a main type other than Normal (for example a cancellation request), or
                // a creator other than the current user.
                if (employeeHasRequests.HaveAnyApproval || (employeeHasRequests.MainType != (byte)PromotionRequestModel.PromotionRequestMainTypes.Normal)
                    ||
                    employeeHasRequests.CreatedBy != CurrentUser.UserCode)
                    entity.CantEdit = true;
            }
            else
            {
                // A new request starts as Normal with department and HR approval pending, created
                // by the current user, with creation and effect dates set to the client time and
                // their Hijri forms.
                entity = new PromotionRequestModel();
                entity.MainType = (byte)PromotionRequestModel.PromotionRequestMainTypes.Normal;
                entity.DepartmentApproval = (byte)CommonEnums.OperationStatusCode.Pending;
                entity.HRApproval = (byte)CommonEnums.OperationStatusCode.Pending;
                entity.CreatedBy = CurrentUser.UserCode;
                entity.CreationDate = clientDateTime;
                entity.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                entity.EffectDate = clientDateTime;
                entity.EffectDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                // GetValueOrDefault yields 0 for a user without an employee record. The block
                // below is then skipped, so track, position and cost center stay empty on the
                // form.
                entity.EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();

                if (CurrentUser.EmployeeCode != null)
                {
                    // The track is looked up for this employee and request type, and a null
                    // TrackId becomes track code 0.
                    var employeeTrackModel =
                        new EmployeeTrackRepository(ConnectionString, CurrentLanguage).GetEmployeeTrack(
                            entity.EmployeeCode, RequestTypeInt);
                    entity.TrackName = employeeTrackModel.TrackName;
                    entity.TrackCode = employeeTrackModel.TrackId.GetValueOrDefault();
                    entity.IsOverloadBudgetTrack = employeeTrackModel.IsOverloadBudget;
                    EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                    EmployeeModel employeeData = employeeRepo.GetDetails(entity.EmployeeCode);
                    entity.PositionName = employeeData.PositionName;
                    entity.CurrentPositionCode = employeeData.PositionCode;
                    entity.LevelName = employeeData.LevelName;
                    entity.LocationName = employeeData.LocationName;
                    entity.OldSectionCode = employeeData.SectionName;
                    entity.HiringDate = employeeData.HiringDate;
                    entity.HiringDateHijri = employeeData.HiringDateHijri;

                    // The target section, location, position and level start equal to the
                    // employee's current ones. The current position code is also kept separately
                    // in CurrentPositionCode.
                    entity.SectionCode = employeeData.SectionCode;
                    entity.LocationCode = employeeData.LocationCode;
                    entity.PositionCode = employeeData.PositionCode;
                    entity.LevelCode = employeeData.LevelCode;


                    // The cost center is taken for the signed-in user's own employee code, which
                    // is also the request's EmployeeCode on this path.
                    entity.CostCenter =
                        employeeRepo.GetEmployeeCostCenter(CurrentUser.EmployeeCode.GetValueOrDefault());
                }

            }

            // The lookups for the salary details, salary basis and condition categories are placed
            // in ViewBag for both the full view and the partial view.
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            ViewBag.allSalaryDetails = employeeRepository.GetAllSalaryDetails();
            LookupRepository lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.Basis = lookupRepository.GetSalaryBasis(true);
            ConditionCategoryRepository conditionCategoryRepository =
                new ConditionCategoryRepository(ConnectionString, CurrentLanguage);
            ViewBag.ConditionCategory = conditionCategoryRepository.GetAll();
            // Ajax requests get the form as a partial view, for example inside a dialog; other
            // requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(entity);

            return View(entity);
        }


        /// <summary>
        /// Salary items for the promotion grid. For a new request (promotionRequestCode 0) the
        /// employee's current salary items are used; otherwise the items stored with the request
        /// are used.
        /// </summary>
        public ActionResult EmployeeSalaryDetails_Read([DataSourceRequest] DataSourceRequest request, int? empcode, int promotionRequestCode)
        {

            // A missing employee or a missing ViewAll privilege both produce an empty grid rather
            // than an error, so the grid still renders.
            if (empcode == null || !CheckAuthorization((int)WorkFlowPrivileges.ViewAll))
            {
                var salartDetl = new List<SalaryItemModel>();
                return Json(salartDetl.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);


            }
            // The items go through TempData. The read below uses Peek, so the "SalaryDetails"
            // entry is not marked for removal and stays available to a later request in the same
            // session.
            if (promotionRequestCode == 0)
            {
                var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                TempData["SalaryDetails"] = employeeRepository.GetEmployeeSalaryDetails(empcode);
                employeeRepository.GetEmployeeSalaryDetails(empcode);
            }
            else
            {
                var promotionRequestRepository = new PromotionRequestRepository(ConnectionString, CurrentLanguage);

                TempData["SalaryDetails"] = promotionRequestRepository.GetEmpSalaryDetails(promotionRequestCode);
            }


            // Whichever branch ran, the grid is filled from the TempData entry just written,
            // converted with the grid's own paging and sorting.
            var allData = TempData.Peek("SalaryDetails") as List<SalaryItemModel>;

            return Json(allData.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Conditions of the target position, together with any values already recorded for this
        /// request when promotionRequestCode is given.
        /// </summary>
        public ActionResult gridPositionCondition_Read([DataSourceRequest] DataSourceRequest request, string positionCode, int? promotionRequestCode)
        {
            // With no position chosen yet, the response is JSON null rather than an empty
            // DataSourceResult.
            if (string.IsNullOrEmpty(positionCode))
                return Json(null, JsonRequestBehavior.AllowGet);

            PromotionRequestRepository repo = new PromotionRequestRepository(ConnectionString, CurrentLanguage);
            var conditions = repo.GetPromotionPositionCondition(positionCode, promotionRequestCode);

            return Json(conditions.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Penalty records of the employee shown beside the request. A null employee code gives
        /// JSON null, as in the position conditions grid.
        /// </summary>
        public ActionResult gridPromotionPenalty_Read([DataSourceRequest] DataSourceRequest request, int? employeeCode)
        {
            if (employeeCode == null)
                return Json(null, JsonRequestBehavior.AllowGet);

            PromotionRequestRepository repo = new PromotionRequestRepository(ConnectionString, CurrentLanguage);
            var conditions = repo.GetPromotionPenalty(employeeCode);

            return Json(conditions.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Save for both add and edit. The model's PromotionRequestCode is null for a new request
        /// and set for an existing one.
        /// </summary>
        [HttpPost]
        public ActionResult Save(PromotionRequestModel model)
        {
            // One privilege, CanCreate, guards both adding and editing here, unlike the GET form,
            // which tells Add and Edit apart.
            if (!CheckAuthorization((int)WorkFlowPrivileges.CanCreate))
                return View(UnAuthorized);


            // The editability rules are checked again on the server against the stored request, so
            // an edit to an approved, non-Normal or foreign request is refused even if the form
            // allowed it.
            if (model.PromotionRequestCode != null)
            {
                var request = new PromotionRequestRepository(ConnectionString, CurrentLanguage).GetDetails(model.PromotionRequestCode.GetValueOrDefault());

                if (request.HaveAnyApproval ||
                    (request.MainType != (byte)PromotionRequestModel.PromotionRequestMainTypes.Normal) ||
                    request.CreatedBy != CurrentUser.UserCode)
                    return Json(new { success = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
            }

            // The request type is read before validation because its SendEmailNotification and
            // IsMobile flags decide what happens after the commit.
            RequestTypeRepository requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            RequestTypeModel requestType = requestTypeRepo.GetById(RequestTypeInt);

            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            // Users with the common ViewAll privilege skip the effect-date window check. For other
            // users the effect date is compared with the server's current date (DateTime.Now), not
            // with the client time used elsewhere.
            if (!CheckAuthorization((int)CommonPrivileges.ViewAll))
            {
                if (!requestTypeRepo.RequestDateIsValid(model.EffectDate.Date, DateTime.Now.Date, RequestTypeInt))
                {
                    string errorMessage = WFCommonRes.MsgRequestDateNotValid;
                    return Json(new { success = false, message = errorMessage });
                }
            }

            PromotionRequestRepository repo = new PromotionRequestRepository(ConnectionString, CurrentLanguage);

            // Result 1 means valid, -1 means the employee already has an overlapping request, and
            // any other value gives the general error.
            int result = repo.ValidatePromotionRequest(model);
            if (result != 1)
            {
                string errorMessage;
                if (result == -1)
                    errorMessage = PromotionRequestRes.MsgEmployeeHaveOverlappedRequests;
                else
                    errorMessage = ValidationMessageRes.GeneralError;

                return Json(new { success = false, message = errorMessage });
            }


            if (!repo.ValidatePromotionDate(model))
                return Json(new { success = false, message = PromotionRequestRes.MsgPromotionEffectDateNotVaild });

            bool success;
            string message = string.Empty;
            List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();
            List<int> userIdz = new List<int>();

            // isAdd must be fixed before SavePromotionRequest, because that call writes the new
            // key into model.PromotionRequestCode; after it the code is never null.
            bool isAdd = model.PromotionRequestCode == null;
            PromotionRequestModel oldEntity = null;
            // The audit snapshot is read before the transaction so that the log compares the
            // stored state before the change with the state reloaded afterwards.
            if (!isAdd && AppSettings.AuditingDataEnabled)
            {
                oldEntity = repo.GetByIdForLogData(model.PromotionRequestCode.GetValueOrDefault());
            }
            // The request row, its signature rows and the attachment share one ambient
            // transaction. It commits only when Complete runs. The early return on a failed
            // attachment disposes the scope without Complete, so the transaction is rolled back.
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                success = SavePromotionRequest(model, ref message);

                if (success)
                {
                    // The rows are built with isAdd. On an edit, new signature rows are created
                    // only when the WFDeleteSignatureAndAddInRequestModified setting is true, but
                    // the approvers to mail are collected either way.
                    success = SaveRequestSignatures(model, isAdd, ref message, ref lstMailAddresses, ref userIdz);
                    // The attachment step runs whether or not the signature step succeeded; the
                    // success check below decides whether the scope completes.
                    if (!SaveAttachment(model))
                    {
                        string errorMessage = ValidationMessageRes.FileNotSaved;
                        return Json(new { success = false, message = errorMessage });
                    }
                }
                if (success)
                    scope.Complete();
            }

            // Everything from here on happens after the commit, so the key written by
            // SavePromotionRequest is available for the email, the audit log and the notification.
            if (success)
            {
                // The email goes to the approvers collected by SaveRequestSignatures: for an
                // ordered track only the first step's approver, and for an unordered track every
                // resolved approver.
                if (requestType.SendEmailNotification)
                {

                    EmailTemplateModel emailTemplateModelForRequest =
(GetEmailTemplateForRequest(model, EmailTemplateCodes.WorkFlowRequestCreated, lstMailAddresses));

                    SendMailWithEmbeddedImagesAsync((RequestType)RequestTypeInt, model.TrackCode, lstMailAddresses, null, null,
                        emailTemplateModelForRequest.Subject, emailTemplateModelForRequest.Body, model.PromotionRequestCode.GetValueOrDefault());

                }

                message = ValidationMessageRes.SaveSuccessWithSendingEmail;

                if (AppSettings.AuditingDataEnabled)
                {
                    LogDataSave(model.PromotionRequestCode.GetValueOrDefault(), oldEntity);
                }
            }
            #region firebase
            // The push notification is sent only for a newly added request of a request type
            // marked IsMobile; edits send only the email. The data points at the request's first
            // signature as step 1.
            if (success && isAdd && requestType.IsMobile)
            {
                PromotionRequestSignatureRepository repository =
                new PromotionRequestSignatureRepository(ConnectionString, CurrentLanguage);
                // The id of the first signature row is read back from the saved rows, so the
                // notification can open that signature directly.
                long signatureId =
                    repository.GetSignatureIdForNotificationFirstSign(
                        model.PromotionRequestCode.GetValueOrDefault());

                FirebaseNotificationCommenModel firebaseNotification = new FirebaseNotificationCommenModel()
                {
                    UserIdz = userIdz,
                    RequestType = RequestTypeInt,
                    TrackCode = model.TrackCode,
                    MailingList = lstMailAddresses,
                    NotificationTemplateCode = (int)FirebaseNotificationTemplates.WorkFlowRequestCreated,
                    SignatureLink =
                        GetSignatureLink(RequestTypeInt, model.PromotionRequestCode.GetValueOrDefault()),
                    FirebaseRequestDataModel = new FirebaseRequestDataModel()
                    {
                        RequestId = model.PromotionRequestCode.GetValueOrDefault(),
                        SignatureId = signatureId,
                        RequestType = RequestTypeInt,
                        StepNumber = 1,
                    }
                };

                SendFirebaseNotification(model, firebaseNotification);


                StartWorkFlowHub((RequestType)RequestTypeInt);
            }
            #endregion firebase

            return Json(new { success = success, message = message });
        }

        /// <summary>
        /// The push notification is prepared and sent on a background thread. IsBackground means
        /// the thread does not keep the process alive.
        /// </summary>
        private void SendFirebaseNotification(PromotionRequestModel promotionRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            // The connection string, language and employee code are copied into the model before
            // the thread starts, so the thread works from these plain values and not from the
            // controller.
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            var dataThread = GetSendEmailDataThread();
            // Any exception inside the thread is caught and written to the thread log with the
            // connection and user details from GetSendEmailDataThread, so a failed notification
            // never reaches the request that started it.
            Thread thread = new Thread(t =>
            {
                try
                {
                    firebaseNotification.MobileNotificationTemplateModel =
                        GetNotificationFieldForRequest(promotionRequest, firebaseNotification);

                    SendFirebaseNotification(firebaseNotification);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error in Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Builds the text of the push notification. The template is picked by notification code
        /// and request type, and its English and Arabic bodies are Razor-parsed with the same
        /// fields the email uses.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(PromotionRequestModel promotionRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            EmployeeRepository employeeRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            EmployeeModel employee = employeeRepository.GetEmpInfoForEmailTemplate(promotionRequest.EmployeeCode);

            MobileNotificationTemplateRepository andNotificationTemplateRepository =
                new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            MobileNotificationTemplateModel notificationTemplateModel =
                andNotificationTemplateRepository.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode,
                    firebaseNotification.RequestType);



            // With no employee code the lookup runs with 0; a null result makes
            // GetTemplateFieldsForRequest leave the signatory names empty.
            EmployeeModel curretUser =
                employeeRepository.GetEmployeeName(firebaseNotification.CurrentEmployeeCode.GetValueOrDefault());

            PromotionRequestFields emailFields =
                GetTemplateFieldsForRequest(firebaseNotification.SignatureLink, promotionRequest,
                firebaseNotification.MailingList, curretUser, employee);

            // Only Body and Arabic_Body are parsed; any other template text is sent as stored.
            notificationTemplateModel.Body = notificationTemplateModel.Body.RazorParse(emailFields);
            notificationTemplateModel.Arabic_Body = notificationTemplateModel.Arabic_Body.RazorParse(emailFields);

            return notificationTemplateModel;
        }

        /// <summary>
        /// Gathers the values the email and notification templates insert. The receiver name
        /// depends on how many recipients there are, and the employee and signatory come from the
        /// lookups of the callers.
        /// </summary>
        private PromotionRequestFields GetTemplateFieldsForRequest(string signatureLink,
    PromotionRequestModel promotionRequest, List<EmployeeModel> lstReceiverUser, EmployeeModel currentEmployee, EmployeeModel employee)
        {

            string receiverUserNameAr;
            string receiverUserNameEn;

            // With several recipients a collective label is used in both languages instead of a
            // name. For example, an unordered track with three resolved approvers gives the
            // collective label, exactly one recipient gives that person's Arabic and English
            // names, and none gives empty strings.
            if (lstReceiverUser.Count > 1)
            {
                receiverUserNameAr = "جميعاً";
                receiverUserNameEn = "All";
            }
            else if (lstReceiverUser.Count == 1)
            {
                receiverUserNameAr = lstReceiverUser[0].Arabic_Name;
                receiverUserNameEn = lstReceiverUser[0].English_Name;
            }
            else
            {
                receiverUserNameAr = string.Empty;
                receiverUserNameEn = string.Empty;
            }


            PromotionRequestFields objFields = new PromotionRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                SignatoryName = currentEmployee != null ? currentEmployee.English_Name : "",
                SignatoryNameAr = currentEmployee != null ? currentEmployee.Arabic_Name : "",
                ReceiverUserNameAr = receiverUserNameAr,
                ReceiverUserNameEn = receiverUserNameEn,
                SignatureLink = signatureLink,
            };

            return objFields;
        }
        /// <summary>
        /// Writes the audit log of an add or edit on a background thread. The HTTP request, user
        /// code and both connection strings are captured first, and the thread then reloads the
        /// saved request.
        /// </summary>
        private void LogDataSave(int promotionRequestCode,
            PromotionRequestModel oldEntity)
        {
            HttpRequestBase request = HttpContext.Request;

            int currentUserCode = CurrentUser.UserCode;
            string currentConnectionString = ConnectionString;
            string currentLoggingConnectionString = LoggingConnectionString;

            // A null oldEntity means an add and produces one Add entry. Otherwise one Edit entry
            // covers the header, each old detail row becomes a Delete entry and each new detail
            // row an Add entry. For example, 2 old and 3 new detail rows give 1 + 2 + 3 = 6
            // entries.
            Thread thread = new Thread(t =>
            {
                var repo = new PromotionRequestRepository(currentConnectionString, CurrentLanguage);
                var newEntity = repo.GetByIdForLogData(promotionRequestCode);
                var logs = new List<LoggingModel>();
                if (oldEntity == null)
                {
                    logs.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        Remarks = $"Inserting Promotion request for Employee {newEntity.EmployeeCode}",
                        RemarksAr = $"إضافة طلب ترقية للموظف {newEntity.EmployeeCode}",
                        AuditType = AuditTypes.Add,
                    });

                }
                else
                {
                    // The detail lists are copied before they are set to null on both entities.
                    // The header Edit entry then compares header fields only, while the loops
                    // below still have the detail rows.
                    var entityDetails =
                        new List<PromotionRequestDetailModel>(oldEntity.LstPromotionRequestDetail);
                    var newEntityDetails =
                        new List<PromotionRequestDetailModel>(newEntity.LstPromotionRequestDetail);
                    oldEntity.LstPromotionRequestDetail = null;
                    newEntity.LstPromotionRequestDetail = null;

                    var remarks = $"Updating Promotion request for Employee {newEntity.EmployeeCode}";
                    var remarksAr = $"تعديل طلب ترقية للموظف {newEntity.EmployeeCode}";


                    logs.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Edit,
                    });

                    foreach (var item in entityDetails)
                    {
                        logs.Add(new LoggingModel()
                        {
                            OldEntity = item,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Delete
                        });
                    }


                    foreach (var item in newEntityDetails)
                    {
                        logs.Add(new LoggingModel()
                        {
                            NewEntity = item,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Add
                        });
                    }
                }
                // The entries are written through LogAsync under the PromotionRequest menu, using
                // the connection strings captured before the thread started.
                LogAsync(request, currentUserCode, SystemMenus.PromotionRequest, logs, currentConnectionString,
                    currentLoggingConnectionString);

            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Fills the derived fields of the request and inserts or updates it. It returns false with
        /// a message in errorMessage when the repository reports no affected rows or when anything
        /// throws.
        /// </summary>
        private bool SavePromotionRequest(PromotionRequestModel model, ref string errorMessage)
        {
            try
            {
                using (var repo = new PromotionRequestRepository(ConnectionString, CurrentLanguage))
                {


                    // Department and division follow from the chosen section. If the section is
                    // not found, whatever values the model already had are kept.
                    var section = new SectionRepository(ConnectionString, CurrentLanguage).GetSectionByCode(model.SectionCode);
                    if (section != null)
                    {
                        model.DepartmentCode = section.DepartmentCode;
                        model.DivisionCode = section.DivisionCode;
                    }

                    // The Old* fields and CurrentPositionCode are overwritten from the employee's
                    // present record on the server, so the values sent by the client are not used
                    // for the before-promotion state.
                    EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                    var oldData = employeeRepository.GetDetails(model.EmployeeCode);

                    model.OldLocationCode = oldData.LocationCode.GetValueOrDefault();
                    model.OldSectionCode = oldData.SectionCode;
                    model.OldLevelCode = oldData.LevelCode.GetValueOrDefault();
                    model.OldDivisionCode = oldData.DivisionCode;
                    model.OldDepartmentCode = oldData.DepartmentCode;
                    model.CurrentPositionCode = oldData.PositionCode;



                    // A set key means an edit. Otherwise Add returns the new key, which is written
                    // back into the model because the signatures, attachment, email and logs all
                    // read it afterwards.
                    if (model.PromotionRequestCode != null)
                    {
                        repo.Edit(model);
                    }
                    else
                    {
                        model.PromotionRequestCode = repo.Add(model);
                    }

                    // An OperationResult of zero or less is treated as a failed save even when no
                    // exception was thrown.
                    if (repo.OperationResult <= 0)
                    {
                        errorMessage = ValidationMessageRes.SaveFailed;
                        return false;
                    }
                    return true;

                }
            }
            catch (Exception ex)
            {
                // The exception is logged in full and the caller receives only the general error
                // text.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Promotion Request Error");
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        /// <summary>
        /// Gives the login name shown in the inactive-user messages of SaveRequestSignatures.
        /// </summary>
        private string GetUserName(int userId)
        {
            var userRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            var user = userRepository.GetById(userId);
            return user.UserName;
        }

        /// <summary>
        /// Turns the request's track into pending signature rows and collects who must be told. It
        /// returns false with errorMessage set when a required approver cannot be resolved, is
        /// inactive or has an unusable delegate, or when the row insert affects nothing.
        /// </summary>
        private bool SaveRequestSignatures(PromotionRequestModel model, bool isAdd, ref string errorMessage,
        ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            try
            {
                // The configuration value is read on every call and converted with
                // Convert.ToBoolean. When it is true, an edit rebuilds the signature rows just
                // like an add.
                bool deleteSignatureAndAddInRequestModified = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFDeleteSignatureAndAddInRequestModified").ConfigValue);

                TrackRepository trackRepository = new TrackRepository(ConnectionString, CurrentLanguage);
                TrackModel track = trackRepository.GetById(model.TrackCode);

                EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                EmployeeDelegationRepositry delegationRepo = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);

                // skippedBefore counts the skippable steps left out so far. Each later row's step
                // number is lowered by it, which closes the gaps.
                int skippedBefore = 0;
                List<PromotionRequestSignatureModel> signature = new List<PromotionRequestSignatureModel>();


                // An ordered track resolves the first step fully, including delegation and active
                // checks, and mails only that approver. Later steps are checked for existence and
                // activity without a delegation lookup.
                if (track.IsOrdered)
                {
                    // The first step is the lowest StepNumber, whatever order WF_TrackDetail is
                    // stored in.
                    TrackDetailModel trackDetail = track.WF_TrackDetail.OrderBy(p => p.StepNumber).First();

                    EmployeeModel emp = employeeRepository.GetEmployeeByUserType(model.EmployeeCode, trackDetail.UserTypeId,
    trackDetail.UserId, model.SectionCode);
                    if (emp == null || emp.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound,
                            trackDetail.UserTypeName);
                        return false;
                    }
                    // A delegation found for the first approver replaces them as signer and mail
                    // recipient. A delegate with UserId 0 or Active 0 stops the save, as does an
                    // inactive approver even when a delegate exists.
                    var delegatedCenter = delegationRepo.GetDelegatorId(model.CreationDate, emp.EmployeeCode,
                        RequestType.PromotionRequest, model.EmployeeCode);

                    if (delegatedCenter != null && delegatedCenter.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound,
                            trackDetail.UserTypeName);
                        return false;
                    }
                    if (delegatedCenter != null && delegatedCenter.Active == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(delegatedCenter.UserId), trackDetail.UserTypeName);
                        return false;
                    }
                    if (emp.Active == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(emp.UserId), trackDetail.UserTypeName);
                        return false;
                    }


                    // Only the first approver (or their delegate) is mailed. On an edit without
                    // the rebuild setting this still happens, even though no rows are created.
                    lstMailAddresses.Add(delegatedCenter ?? emp);

                    if (isAdd || deleteSignatureAndAddInRequestModified)
                    {

                        signature.Add(new PromotionRequestSignatureModel
                        {
                            PromotionRequestCode = model.PromotionRequestCode.GetValueOrDefault(),
                            UserCode = delegatedCenter?.UserId ?? emp.UserId,
                            StepNumber = trackDetail.StepNumber,
                            Turn = 0,
                            Approved = (byte)CommonEnums.OperationStatusCode.Pending,
                            UserTypeCode = trackDetail.UserTypeId,
                        });


                        // Later steps with a missing or inactive approver are dropped when
                        // Skippable, and raise skippedBefore. For example, with steps 1 to 4 and
                        // step 2 skipped, step 3 is stored as 2 and step 4 as 3.
                        foreach (var detail in track.WF_TrackDetail.Where(p => p.StepNumber > trackDetail.StepNumber))
                        {
                            EmployeeModel otherUser = employeeRepository.GetEmployeeByUserType(model.EmployeeCode, detail.UserTypeId, detail.UserId, model.SectionCode);
                            if (otherUser == null || otherUser.UserId == 0)
                            {
                                if (detail.Skippable)
                                {
                                    skippedBefore++;
                                    continue;
                                }
                                errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, detail.UserTypeName);
                                return false;
                            }
                            if (otherUser != null && otherUser.Active == 0)
                            {
                                if (detail.Skippable)
                                {
                                    skippedBefore++;
                                    continue;
                                }
                                errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), detail.UserTypeName);
                                return false;
                            }
                            // With IgnoreDuplicateUser set, a user who already has a row is not
                            // added again. Such a drop does not raise skippedBefore, so later
                            // steps keep their numbers.
                            if (otherUser != null &&
                                (!track.IgnoreDuplicateUser || !signature.Any(x => x.UserCode == otherUser.UserId)))
                            {
                                signature.Add(new PromotionRequestSignatureModel
                                {
                                    PromotionRequestCode = model.PromotionRequestCode.GetValueOrDefault(),
                                    UserCode = otherUser.UserId,
                                    StepNumber = detail.StepNumber - skippedBefore,
                                    Approved = (byte)CommonEnums.OperationStatusCode.Pending,
                                    UserTypeCode = detail.UserTypeId,
                                    Turn = 2,
                                });
                            }
                        }
                    }
                }
                else
                {
                    // An unordered track resolves every step with delegation, in the list order of
                    // WF_TrackDetail. Every resolved approver is mailed, and every row gets Turn
                    // 0.
                    foreach (var detail in track.WF_TrackDetail)
                    {
                        EmployeeModel emp = employeeRepository.GetEmployeeByUserType(model.EmployeeCode, detail.UserTypeId, detail.UserId, model.SectionCode);
                        if (emp == null || emp.UserId == 0)
                        {
                            if (detail.Skippable)
                            {
                                skippedBefore++;
                                continue;
                            }
                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, detail.UserTypeName);
                            return false;
                        }

                        // A delegate with UserId 0 is skipped when the step is Skippable and is an
                        // error otherwise. skippedBefore counts skips earlier in the list's own
                        // order, which is not sorted here.
                        var delegatedCenter = delegationRepo.GetDelegatorId(model.CreationDate, emp.EmployeeCode,
                        RequestType.PromotionRequest, model.EmployeeCode);

                        if (delegatedCenter != null && delegatedCenter.UserId == 0)
                        {
                            if (detail.Skippable)
                            {
                                skippedBefore++;
                                continue;
                            }
                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound,
                                detail.UserTypeName);
                            return false;
                        }

                        lstMailAddresses.Add(delegatedCenter ?? emp);

                        // The same rule as the ordered branch: rows are built only for an add or
                        // when the rebuild setting is on.
                        if (isAdd || deleteSignatureAndAddInRequestModified)
                        {
                            signature.Add(new PromotionRequestSignatureModel
                            {
                                PromotionRequestCode = model.PromotionRequestCode.GetValueOrDefault(),
                                UserCode = delegatedCenter?.UserId ?? emp.UserId,
                                StepNumber = detail.StepNumber - skippedBefore,
                                Approved = (byte)CommonEnums.OperationStatusCode.Pending,
                                UserTypeCode = detail.UserTypeId,
                                Turn = 0
                            });
                        }
                    }
                }

                // The rows are inserted in one AddRange inside the caller's transaction. The user
                // ids to notify are the distinct user codes, narrowed by WhereIf to step 1 when
                // the track is ordered.
                if (signature.Any())
                {
                    var signatureRepo = new PromotionRequestSignatureRepository(ConnectionString, CurrentLanguage);
                    signatureRepo.AddRange(signature);


                    userIdz = signature.WhereIf(track.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserCode).Distinct().ToList();

                    return signatureRepo.OperationResult > 0;
                }

                // With no rows built (an edit without the rebuild setting) the step counts as
                // successful, and userIdz is left as the caller passed it.
                return true;
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Request Signatures Error");
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }

        }

        /// <summary>
        /// Builds the email for the request with the given template code. The template is chosen
        /// for the employee's level, its body is Razor-parsed with the shared fields, and the
        /// signature link points at this request.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForRequest(PromotionRequestModel model, EmailTemplateCodes emailTemplateCodes,
        List<EmployeeModel> lstMailAddresses)
        {
            string signatureLink = GetSignatureLink(RequestTypeInt, model.PromotionRequestCode.GetValueOrDefault());

            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employee = employeeRepository.GetEmpInfoForEmailTemplate(model.EmployeeCode);
            EmployeeModel curretUser = employeeRepository.GetEmployeeName(CurrentUser.EmployeeCode.GetValueOrDefault());


            EmailTemplateRepository templateRepo = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            EmailTemplateModel templateModel = templateRepo.GetEmailTemplate((int)emailTemplateCodes, levelCode: employee.LevelCode.GetValueOrDefault());


            var emailFields = GetTemplateFieldsForRequest(signatureLink, model, lstMailAddresses, curretUser,
                employee);


            templateModel.Body = templateModel.Body.RazorParse(emailFields);
            // SubjectAppendCode adds the employee's Arabic or English name after a space. For
            // example, EmployeeNameEn turns a subject of "Request" into "Request" plus a space and
            // the English name. Any other code appends just the space.
            if (templateModel.SubjectAppendCode != null)
            {
                string appendValue = String.Empty;
                switch ((SubjectAppendItems)templateModel.SubjectAppendCode)
                {
                    case SubjectAppendItems.EmployeeNameAr:
                        appendValue = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeNameEn:
                        appendValue = employee.English_Name;
                        break;
                }
                templateModel.Subject += " " + appendValue;

            }

            return templateModel;
        }


        /// <summary>
        /// Deletes a request without any transaction scope. Its files are removed only after the
        /// repository reports success, and the workflow hub is started only on success.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.CanDelete))
                return View(UnAuthorized);
            bool success;
            string message;
            try
            {
                var promotionRequestRepository = new PromotionRequestRepository(ConnectionString, CurrentLanguage);

                var request = promotionRequestRepository.GetDetails(id);

                // Only the creator may delete, and only while no approval exists. Unlike Save,
                // MainType is not checked, so a cancellation request also passes.
                if (request.HaveAnyApproval || request.CreatedBy != CurrentUser.UserCode)
                    return Json(new { success = false, message = WFCommonRes.MsgCantDeleteRequestHaveAction });

                // The audit snapshot must be read before Delete runs, because the row cannot be
                // reloaded afterwards.
                PromotionRequestModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = promotionRequestRepository.GetByIdForLogData(id);
                }
                promotionRequestRepository.Delete(id);
                if (promotionRequestRepository.OperationResult > 0)
                {
                    DeleteAttachments(request);

                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                if (success && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
            }
            catch (Exception ex)
            {
                success = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Promotion Request Error");
            }

            if (success)
                StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new { success = success, message = message });
        }

        /// <summary>
        /// Logs the deletion on a background thread, using the snapshot taken before the delete.
        /// </summary>
        private void LogDataDelete(PromotionRequestModel oldEntity)
        {
            HttpRequestBase request = HttpContext.Request;

            int currentUserCode = CurrentUser.UserCode;
            string currentConnectionString = ConnectionString;
            string currentLoggingConnectionString = LoggingConnectionString;
            Thread thread = new Thread(t =>
            {
                var remarks = $"Removing Promotion request for Employee {oldEntity.EmployeeCode}";
                var remarksAr = $"حذف طلب ترقية للموظف {oldEntity.EmployeeCode}";
                var logs = new List<LoggingModel>();

                logs.Add(new LoggingModel()
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });

                // When the deleted request was a cancellation, a second entry records the request
                // it pointed to going from Closed true back to false.
                if (oldEntity.CancelRequestNumber != null)
                    logs.Add(new LoggingModel()
                    {
                        OldEntity = new PromotionRequestModel()
                        {
                            PromotionRequestCode = oldEntity.CancelRequestNumber,
                            Closed = true,
                        },
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Edit,
                        NewEntity = new PromotionRequestModel()
                        {
                            PromotionRequestCode = oldEntity.CancelRequestNumber,
                            Closed = false,
                        }
                    });

                LogAsync(request, currentUserCode, SystemMenus.PromotionRequest, logs, currentConnectionString,
                    currentLoggingConnectionString);

            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Cancelling creates a new request of main type Cancelled that refers to the original
        /// through CancelRequestNumber. It runs through its own full signature track and email.
        /// </summary>
        [HttpPost]
        public ActionResult Cancel(int id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.CanCancel))
                return View(UnAuthorized);


            bool success;
            string message = string.Empty;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

            try
            {
                PromotionRequestRepository repo = new PromotionRequestRepository(ConnectionString, CurrentLanguage);
                var promotionRequest = repo.GetById(id);

                // Clearing the key and FileName makes the copy save as a new row with no
                // attachment. It is stamped as created by the current user at client time, with
                // both approvals pending.
                promotionRequest.PromotionRequestCode = null;
                promotionRequest.MainType = (byte)PromotionRequestModel.PromotionRequestMainTypes.Cancelled;
                promotionRequest.Closed = false;
                promotionRequest.CancelRequestNumber = id;
                promotionRequest.CreatedBy = CurrentUser.UserCode;
                promotionRequest.CreationDate = clientDateTime;
                promotionRequest.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                promotionRequest.DepartmentApproval = (byte)CommonEnums.OperationStatusCode.Pending;
                promotionRequest.HRApproval = (byte)CommonEnums.OperationStatusCode.Pending;
                promotionRequest.FileName = null;

                List<int> userIdz = new List<int>();
                List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // CancelPromotionRequest returns the new row's key. Signatures are then built
                    // with isAdd true, so the whole track always gets new rows for the
                    // cancellation.
                    promotionRequest.PromotionRequestCode = repo.CancelPromotionRequest(promotionRequest);


                    if (repo.OperationResult > 0)
                    {
                        success = SaveRequestSignatures(promotionRequest, true, ref message, ref lstMailAddresses, ref userIdz);
                    }
                    else
                    {
                        success = false;
                        message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    }
                    if (success)
                        scope.Complete();
                }


                if (success)
                {
                    // The cancellation email uses the WFRequestCanceled template and is sent
                    // without checking SendEmailNotification, unlike Save.
                    EmailTemplateModel emailTemplateModelForRequest =


                        (GetEmailTemplateForRequest(promotionRequest, EmailTemplateCodes.WFRequestCanceled,
                            lstMailAddresses));
                    SendMailWithEmbeddedImagesAsync((RequestType)RequestTypeInt, promotionRequest.TrackCode, lstMailAddresses, null, null,
                         emailTemplateModelForRequest.Subject, emailTemplateModelForRequest.Body, promotionRequest.PromotionRequestCode.GetValueOrDefault());

                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;

                    // The push notification depends only on the request type's IsMobile flag and
                    // points at the first signature of the new cancellation request.
                    if (new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt).IsMobile)
                    {
                        PromotionRequestSignatureRepository repository =
                            new PromotionRequestSignatureRepository(ConnectionString, CurrentLanguage);
                        long signatureId =
                            repository.GetSignatureIdForNotificationFirstSign(
                                promotionRequest.PromotionRequestCode.GetValueOrDefault());

                        FirebaseNotificationCommenModel firebaseNotification = new FirebaseNotificationCommenModel()
                        {
                            UserIdz = userIdz,
                            RequestType = RequestTypeInt,
                            TrackCode = promotionRequest.TrackCode,
                            MailingList = lstMailAddresses,
                            NotificationTemplateCode = (int)FirebaseNotificationTemplates.WFRequestCancelNotification,
                            SignatureLink =
                                GetSignatureLink(RequestTypeInt, promotionRequest.PromotionRequestCode.GetValueOrDefault()),
                            FirebaseRequestDataModel = new FirebaseRequestDataModel()
                            {
                                RequestId = promotionRequest.PromotionRequestCode.GetValueOrDefault(),
                                SignatureId = signatureId,
                                RequestType = RequestTypeInt,
                                StepNumber = 1
                            }
                        };

                        SendFirebaseNotification(promotionRequest, firebaseNotification);
                    }

                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The log receives both keys: the original request and the cancellation
                        // row just created.
                        LogDataCancel(id, promotionRequest.PromotionRequestCode.GetValueOrDefault());
                    }
                }
            }
            catch (Exception ex)
            {
                success = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Promotion Request Error");
            }

            if (success)
                StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new { success = success, message = message });
        }
        /// <summary>
        /// Logs a cancellation on a background thread: the original request going from Closed false
        /// to true, and the reloaded cancellation request as an Add.
        /// </summary>
        private void LogDataCancel(int promotionRequestId, int promotionRequestIdCancelled)
        {
            HttpRequestBase request = HttpContext.Request;
            int currentUserCode = CurrentUser.UserCode;
            string currentConnectionString = ConnectionString;
            string currentLoggingConnectionString = LoggingConnectionString;
            Thread thread = new Thread(t =>
            {
                var repo = new PromotionRequestRepository(currentConnectionString, CurrentLanguage);
                var cancelled = repo.GetByIdForLogData(promotionRequestIdCancelled);
                var remarks = $"Cancelling Promotion request for Employee {cancelled.EmployeeCode}";
                var remarksAr = $"إلغاء طلب ترقية للموظف {cancelled.EmployeeCode}";
                var logs = new List<LoggingModel>();

                logs.Add(new LoggingModel()
                {
                    OldEntity = new PromotionRequestModel()
                    {
                        PromotionRequestCode = promotionRequestId,
                        Closed = false,
                    },
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Edit,
                    NewEntity = new PromotionRequestModel()
                    {
                        PromotionRequestCode = promotionRequestId,
                        Closed = true,
                    }
                });

                logs.Add(new LoggingModel()
                {

                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Add,
                    NewEntity = cancelled
                });

                LogAsync(request, currentUserCode, SystemMenus.PromotionRequest, logs, currentConnectionString,
                    currentLoggingConnectionString);

            })
            { IsBackground = true };
            thread.Start();
        }
        /// <summary>
        /// HR confirmation needs the HRApproval privilege. It stamps the approval status, user and
        /// client time (with its Hijri form) and saves through ConfirmApproval.
        /// </summary>
        [HttpPost]
        public ActionResult ConfirmApproval(int id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.HRApproval))
                return View(UnAuthorized);

            bool success;
            string message;

            try
            {
                PromotionRequestRepository repo = new PromotionRequestRepository(ConnectionString, CurrentLanguage);
                PromotionRequestModel oldEntity = null;
                // The audit copy is a separate GetById read taken before any change, so
                // LogDataSave treats the confirmation as an edit and compares against it.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repo.GetById(id);
                }
                DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
                var promotionRequest = repo.GetById(id);
                promotionRequest.HRApproval = (byte)CommonEnums.OperationStatusCode.Approved;
                promotionRequest.HRApprovalUserCode = CurrentUser.UserCode;
                promotionRequest.HRApprovalDate = clientDateTime;
                promotionRequest.HRApprovalDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);

                repo.ConfirmApproval(promotionRequest);


                if (repo.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                if (success && AppSettings.AuditingDataEnabled)
                    LogDataSave(id, oldEntity);
            }
            catch (Exception ex)
            {
                success = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Confirm Approval Request Error");
            }

            return Json(new { success = success, message = message });
        }

        /// <summary>
        /// Lists the signature rows of one request, as a partial view for Ajax requests.
        /// </summary>
        public ActionResult PromotionRequestSignatures(int id)
        {
            PromotionRequestSignatureRepository repo = new PromotionRequestSignatureRepository(ConnectionString, CurrentLanguage);
            var test = repo.GetPromotionRequestSignatures(id);

            if (Request.IsAjaxRequest())
                return PartialView(test);

            return View(test);
        }




        /// <summary>
        /// Position and hiring date are replaced with the employee's present values, so the details
        /// page shows the current job rather than the one stored at request time.
        /// </summary>
        public ActionResult Details(int id)
        {

            PromotionRequestRepository repo = new PromotionRequestRepository(ConnectionString, CurrentLanguage);
            var data = repo.GetDetails(id);
            var emp = new EmployeeRepository(ConnectionString, CurrentLanguage).GetDetails(data.EmployeeCode);
            data.PositionName = emp.PositionName;
            data.HiringDate = emp.HiringDate;
            data.HiringDateHijri = emp.HiringDateHijri;
            if (Request.IsAjaxRequest())
                return PartialView(data);

            return View(data);
        }

        /// <summary>
        /// Totals of the request's new salary items and the change against the old total. A code of
        /// 0 or less returns 0 and 0 without a lookup.
        /// </summary>
        [HttpPost]
        public ActionResult GetNewAmountTotal(int promotionRequestCode)
        {
            double? sumNewAmount = 0, diff = 0;
            if (promotionRequestCode > 0)
            {
                PromotionRequestRepository repo = new PromotionRequestRepository(ConnectionString, CurrentLanguage);
                sumNewAmount = repo.GetSumNewAmountSalary(promotionRequestCode);
                var sumOldAmount = repo.GetSumOldAmountSalary(promotionRequestCode);
                // Subtraction on double? gives null when either sum is null. For example, a new
                // total of 5500 and an old total of 5000 give diff 500.
                diff = sumNewAmount - sumOldAmount;
            }

            return Json(new { sumNewAmount = sumNewAmount, diff = diff });
        }
        /// <summary>
        /// Returns the track found for the employee through the overload-budget lookup, with its
        /// IsOverloadBudget flag, as JSON that is allowed over GET.
        /// </summary>
        public JsonResult GetEmployeeTrackOverLoadBudget(int employeeId)
        {
            OtherEmployeeTrackRepository otherEmployeeTrackRepository = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage);
            EmployeeTrackModel employeeTrackModel = otherEmployeeTrackRepository.GetEmployeeTrackOverLoadBudget(employeeId, RequestTypeInt);
            return Json(new { TrackCode = employeeTrackModel.TrackId, TrackName = employeeTrackModel.TrackName, IsOverloadBudget = employeeTrackModel.IsOverloadBudget }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The report view receives the request id and whether the track is an overload-budget
        /// track through ViewBag.
        /// </summary>
        public ActionResult ReportPromotionRequestDetails(long id, int trackId)
        {
            OtherEmployeeTrackRepository otherEmployeeTrackRepository = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage);
            ViewBag.PromotionRequestCode = id;
            ViewBag.IsOverloadBudget = otherEmployeeTrackRepository.IsOverloadBudget(trackId);
            if (Request.IsAjaxRequest())
                return PartialView("Report");
            return View("Report");
        }


        /// <summary>
        /// Creates one Normal promotion request per employee from appraisal results. Each has a
        /// single salary detail row and its own transaction, and no email or notification is sent.
        /// </summary>
        [HttpPost]
        public ActionResult AddPromotionCalculatedFromAppraisal(PromotionCalculatedFromAppraisalModel promotionCalculatedFromAppraisalModel)
        {

            // This check goes through CommonHelper.CheckAuthorization, with the
            // ViewPromotionFromAppraisal workflow privilege.
            if (!CommonHelper.CheckAuthorization((int)WorkFlowPrivileges.ViewPromotionFromAppraisal))
                return View(UnAuthorized);

            // One promotion reason from the lookup is used for every generated request; a null
            // code becomes 0.
            var lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage).GetPromotionResonForApparisal();
            byte promotionReasonCode = lookupRepository.PromotionReasonCode.GetValueOrDefault();
            int trackCode = promotionCalculatedFromAppraisalModel.TrackCode;
            List<PromotionCalculatedFromAppraisalModel> lstCalculatingAnnualIncreases = promotionCalculatedFromAppraisalModel.ListCalculatingAnnualIncreases;
            bool hasError = false;
            try
            {
                //Get Details for Request Details
                var lstEmployees = new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesByEmpCodesList(lstCalculatingAnnualIncreases.Select(p => p.EmployeeCode).ToList());

                // The client date and its Hijri form are stamped as creation and effect date on
                // every generated request.
                DateTime dateToHjri = GetClientDateTime(DateTime.UtcNow);
                var dateToHijri = DateUtilities.ConvertDateToHijri(dateToHjri);
                // Each request is committed on its own. An exception, for example FirstOrDefault
                // finding no employee details, ends the loop, and the requests already saved stay
                // committed.
                foreach (var emp in lstCalculatingAnnualIncreases)
                {
                    // The single detail row uses band 1, with the current salary as the old amount
                    // and the salary after bonus as the new amount.
                    var promotionRequestDetail = new PromotionRequestDetailModel();
                    promotionRequestDetail.BandCode = 1;
                    promotionRequestDetail.OldAmount = (decimal)emp.Salary;
                    promotionRequestDetail.NewAmount = (decimal)emp.SalaryAfterBonus;

                    var lstPromotionRequestDetail = new List<PromotionRequestDetailModel>() { promotionRequestDetail };

                    var empDetails = lstEmployees.Where(p => p.EmployeeCode == emp.EmployeeCode).FirstOrDefault();
                    var promotionRequest = new PromotionRequestModel
                    {
                        MainType = (byte)PromotionRequestModel.PromotionRequestMainTypes.Normal,
                        DepartmentApproval = (byte)CommonEnums.OperationStatusCode.Pending,
                        HRApproval = (byte)CommonEnums.OperationStatusCode.Pending,
                        CreatedBy = CurrentUser.UserCode,
                        CreationDate = dateToHjri,
                        CreationDateHijri = dateToHijri,
                        EffectDate = dateToHjri,
                        EffectDateHijri = dateToHijri,
                        EmployeeCode = emp.EmployeeCode,
                        TrackCode = trackCode,
                        IsFromAppraisal = true,
                        SectionCode = empDetails.SectionCode,
                        CurrentPositionCode = empDetails.PositionCode,
                        OldSectionCode = empDetails.SectionCode,
                        HiringDate = empDetails.HiringDate,
                        HiringDateHijri = empDetails.HiringDateHijri,
                        LocationCode = empDetails.LocationCode,
                        PositionCode = empDetails.PositionCode,
                        PromotionReasonCode = promotionReasonCode,
                        LevelCode = empDetails.LevelCode,
                        LstPromotionRequestDetail = lstPromotionRequestDetail,
                    };
                    string message = string.Empty;
                    List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();
                    // isAdd is true here because the model is new; SavePromotionRequest then
                    // writes the key that SaveRequestSignatures and the log use.
                    bool isAdd = promotionRequest.PromotionRequestCode == null;
                    var userIdz = new List<int>();
                    bool saved;
                    // The && skips the signatures when the request row fails, and the scope
                    // completes only when both steps succeed.
                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        saved = SavePromotionRequest(promotionRequest, ref message) &&
                                SaveRequestSignatures(promotionRequest, isAdd, ref message, ref lstMailAddresses, ref userIdz);
                        if (saved)
                            scope.Complete();
                    }
                    if (saved && AppSettings.AuditingDataEnabled)
                        LogDataSave(promotionRequest.PromotionRequestCode.GetValueOrDefault(), null);


                }

            }
            catch (Exception)
            {
                hasError = true;
            }
            // Both responses report success = true; only the message tells that an exception
            // stopped the run partway.
            if (hasError)
                return Json(new { success = true, message = ValidationMessageRes.SaveSuccessWithErrorinSomeRows });
            return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
        }

        /// <summary>
        /// Copies an uploaded file into the request's folder and returns whether it was saved. A
        /// request without a file counts as saved.
        /// </summary>
        private bool SaveAttachment(PromotionRequestModel model)
        {
            if (!string.IsNullOrEmpty(model.FileName))
            {
                string workFlowPathAttachment;
                string sourceFileName = GetWorkFlowPathAttachment(model.FileName,
                    model.PromotionRequestCode.GetValueOrDefault(), (RequestType)RequestTypeInt,
                    out workFlowPathAttachment);
                // The folder names are zero-padded: the request type to three digits and the
                // request key to seven, so a key of 345 becomes "0000345".
                return SaveRequestFile(CommonHelper.WorkFlowModuel, RequestTypeInt.ToString("000"),
                    model.PromotionRequestCode.GetValueOrDefault().ToString("0000000"), model.FileName,
                    workFlowPathAttachment, sourceFileName);
            }

            // This line is reached only when FileName is empty, so it always returns true.
            return string.IsNullOrEmpty(model.FileName);

        }

        /// <summary>
        /// Removes the request's folder, named the same way as in SaveAttachment, only when the
        /// request has a file name.
        /// </summary>
        private void DeleteAttachments(PromotionRequestModel model)
        {
            if (!string.IsNullOrEmpty(model.FileName))
            {
                DeleteRequestFile(CommonHelper.WorkFlowModuel, RequestTypeInt.ToString("000"), model.PromotionRequestCode.GetValueOrDefault().ToString("0000000"));
            }
        }

        #endregion
    }
}
