/*
 * Handles HR's final approval of an employee's evaluation elements and the later recording of the
 * employee's final evaluation. Kendo grid read actions return the record's element rows, and they
 * prefer the final detail rows once any exist. The Save actions stamp HR approval, persist the
 * rows through the evaluation service and notify the employee's users, plus HR users when the
 * stage settings ask for it. SaveEmployeeFinalEvaluation also copies each final row's new actual
 * value onto the matching employee evaluation items. When data auditing is on, every save or
 * delete reloads the record and writes before and after audit entries on a background thread.
 */
namespace ERPWeb.Areas.Appraisal.Controllers
{
    using BLL.Base;
    using BLL.Common;
    using BLL.Appraisal;
    using BLL.Recruitment;
    using ERPWeb.Controllers;
    using ERPWeb.Helper;
    using Kendo.Mvc.UI;
    using Models.Base;
    using Models.Base.Resources;
    using Models.Appraisal;
    using Models.Common;
    using Models.Payroll;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Web;
    using System.Web.Mvc;
    using Kendo.Mvc.Extensions;
    using System.Net.Mail;
    using Models.Personal;
    using BLL.Personal;

    /// <summary>
    /// Each action that changes or opens a record for editing checks an AppraisalPrivileges value
    /// first and returns the UnAuthorized view when the check fails.
    /// </summary>
    public class ApprovalEvaluationElementFinalController : BaseController
    {

        #region Constructor

        private readonly IEvaluationTypeEmployeeElementAppService _evaluationTypeEmployeeElementAppService;
        private readonly IEvaluationTypeAppService _evaluationTypeAppService;
        private readonly IDepartmentAppraisalElementAppService _departmentAppraisalElement;
        private readonly IEvaluationTypeElementCategoryAppService _evaluationTypeElementCategoryAppService;
        private readonly IEmployeeEvaluationAppService _employeeEvaluationAppService;
        private readonly IEmployeeEvaluationItemAppService _employeeEvaluationItemAppService;
        /// <summary>
        /// Only stores the six injected services. Repositories for employees, users, templates and
        /// notifications are instead created per call from ConnectionString and CurrentLanguage.
        /// </summary>
        public ApprovalEvaluationElementFinalController(IEvaluationTypeEmployeeElementAppService evaluationTypeEmployeeElementAppService,
            IEvaluationTypeAppService evaluationTypeAppService, IDepartmentAppraisalElementAppService departmentAppraisalElement
            , IEvaluationTypeElementCategoryAppService evaluationTypeElementCategoryAppService
            , IEmployeeEvaluationAppService employeeEvaluationAppService
            , IEmployeeEvaluationItemAppService employeeEvaluationItemAppService
            )
        {
            _evaluationTypeEmployeeElementAppService = evaluationTypeEmployeeElementAppService;
            _evaluationTypeAppService = evaluationTypeAppService;
            _departmentAppraisalElement = departmentAppraisalElement;
            _evaluationTypeElementCategoryAppService = evaluationTypeElementCategoryAppService;
            _employeeEvaluationAppService = employeeEvaluationAppService;
            _employeeEvaluationItemAppService = employeeEvaluationItemAppService;
        }
        #endregion

        #region Actions
        [Audit]
        public ActionResult Index()
        {
            // A missing view privilege yields the UnAuthorized view, not an HTTP error status.
            if (!CheckAuthorization((int)AppraisalPrivileges.ApprovalEvaluationElementEmployeeView))
            {
                return View(UnAuthorized);
            }


            return View();
        }

        public ActionResult EvaluationEmployeeElement_Read([DataSourceRequest] DataSourceRequest request, EvaluationTypeEmployeeSearch search)
        {
            // The flag is forced on whatever the client posted, so the shared GetAll query always
            // runs in its final-stage mode for this screen.
            search.isFromFinal = true;
            // Kendo paging, sorting and filtering are converted to the service's paging request
            // and back, so paging happens in the service rather than in memory.
            var pagingResult = _evaluationTypeEmployeeElementAppService.GetAll(CurrentLanguage, search, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult EvaluationEmployeeElementFinalDetail_Read([DataSourceRequest] DataSourceRequest request, EvaluationTypeEmployeeSearch search)
        {
            var list = new List<EvaluationTypeEmployeeElementDetailModel>();
            // Picks the row source. If the record already has any final detail rows, those are
            // returned; otherwise the original element detail rows are returned. A null search Id
            // becomes 0 through GetValueOrDefault.
            if (_evaluationTypeEmployeeElementAppService.GetById(search.Id.GetValueOrDefault()).EvaluationTypeEmployeeElementFinalDetails.Any())
            {
                list = _evaluationTypeEmployeeElementAppService.GetEvaluationTypeEmployeeElementFinalDetail(CurrentLanguage, search);
            }
            else
            {
                list = _evaluationTypeEmployeeElementAppService.GetEvaluationTypeEmployeeElementDetail(CurrentLanguage, search);

            }


            // The whole list is loaded first, and Kendo's ToDataSourceResult then pages and sorts
            // it in memory.
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the elements that could still be added to the record: those matching the
        /// employee's department, position and section, minus the elements the record already
        /// shows.
        /// </summary>
        public ActionResult EmployeeEvaluationElements_Read([DataSourceRequest] DataSourceRequest request, EvaluationTypeEmployeeSearch search)
        {
           
                var empElementSrch = new PositionsAppraisalElementSrch();

                // The employee row supplies the department, position and section codes that decide
                // which position appraisal elements apply.
                EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);

                empElementSrch.EmployeeId = search.EmployeeId.GetValueOrDefault();
                var emp = employeeRepo.GetById(search.EmployeeId.GetValueOrDefault());
                empElementSrch.DepartmentCode = emp.DepartmentCode;
                empElementSrch.PositionCode = emp.PositionCode;
                empElementSrch.SectionCode = emp.SectionCode;
                empElementSrch.ElementTypeCode = 1;
                empElementSrch.EvaluationTypeCode = search.EvaluationTypeCode.GetValueOrDefault();
                empElementSrch.EvaluationPeriodCode = search.EvaluationPeriodCode.GetValueOrDefault();
                // Only the categories returned for this evaluation type by
                // GetEvaluationCategoryForManager are searched.
                var cateList = _evaluationTypeEmployeeElementAppService.GetEvaluationCategoryForManager(search.EvaluationTypeCode.GetValueOrDefault()).ToList();
                empElementSrch.appraisalCategoryCodesList = new List<int>();
                empElementSrch.appraisalCategoryCodesList.AddRange(cateList);
                empElementSrch.IsClosed = false;
                var lst = _departmentAppraisalElement.GetPositionsAppraisalElements(CurrentLanguage, empElementSrch).ToList();

            var elementDetailExcludeList = new List<int>();
            // Mirrors the choice in EvaluationEmployeeElementFinalDetail_Read. The element codes
            // are taken from the final rows if any exist, else from the original detail rows, so
            // the candidate grid never repeats an element already shown in the detail grid.
            if (_evaluationTypeEmployeeElementAppService.GetById(search.Id.GetValueOrDefault()).EvaluationTypeEmployeeElementFinalDetails.Any())
            {
                elementDetailExcludeList = _evaluationTypeEmployeeElementAppService.GetElementFinalLst(search);
            }
            else
            {
                elementDetailExcludeList = _evaluationTypeEmployeeElementAppService.GetEmployeeElementDetailLst(search);

            }

                // Example: if the position yields element codes 5, 7 and 9 and the record already
                // holds 7, only 5 and 9 are returned, each mapped to a detail model with its
                // category, names and target value.
                var list = lst.Where(p => !elementDetailExcludeList.Contains(p.AppraisalElementCode)).Select(p =>
                            new EvaluationTypeEmployeeElementDetailModel
                            {
                                AppraisalCategoryCode = p.AppraisalCategoryCode,
                                AppraisalElementCode = p.AppraisalElementCode,
                                ElementDescription = p.AppraisalElementDescName,
                                CategoryName = p.AppraisalCategoryName,
                                ElementName = p.AppraisalElementName,
                                TargetValue = (int)p.TargetValue
                            }).ToList();



                return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
           
        }


		/// <summary>
		/// Opens the form. Passing an id needs the Edit privilege, and omitting it needs Add. The
		/// loaded record is stamped with the current user and time and returned with
		/// IsFinalSentToEmployee already true, so the form posts back with the send flag set unless
		/// the user clears it.
		/// </summary>
		public ActionResult Save(int? id)
        {
            AppraisalPrivileges privilege = id != null ? AppraisalPrivileges.ApprovalEvaluationElementEmployeeEdit : AppraisalPrivileges.ApprovalEvaluationElementEmployeeAdd;
            if (!CheckAuthorization((int)privilege))
            {
                return View(UnAuthorized);
            }

            EvaluationTypeEmployeeElementModel entity;
            DateTime time = GetClientDateTime(DateTime.UtcNow);
            // Without an id this loads code 0 through GetValueOrDefault.
            entity = _evaluationTypeEmployeeElementAppService.GetById(id.GetValueOrDefault());
            entity.ModifiedBy = CurrentUser.UserCode;
            entity.ModificationDate = time;
            entity.IsFinalSentToEmployee = true;
            // AJAX callers get a partial view for a popup. Other callers get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(entity);
            }
            return View(entity);
        }

        [HttpPost]
        public ActionResult Save(EvaluationTypeEmployeeElementModel model)
        {
            // An unauthorized or invalid post is rejected before anything is read or written.
            if (!CheckAuthorization((int)AppraisalPrivileges.ApprovalEvaluationElementEmployeeSave)) { return View(UnAuthorized); }
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, Message = GetModelError() });
            }
            try
            {
                EvaluationTypeEmployeeElementModel oldEntity = null;
                // The before-image is read only when editing an existing record with auditing on.
                // For a new record oldEntity stays null, and LogDataSave then writes a single
                // Create entry.
                if (model.EvaluationTypeEmployeeElementCode.HasValue && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _evaluationTypeEmployeeElementAppService.GetById(model.EvaluationTypeEmployeeElementCode.GetValueOrDefault());
                }
                // Sending to the employee stamps the send date and records HR as the approver
                // type, with the current user as approver.
                if (model.IsFinalSentToEmployee)
                {
                    DateTime time = GetClientDateTime(DateTime.UtcNow);
                    model.FinalSentToEmployeeDate = time;
                    model.ApprovedByTypeCode = (int)ApprovedByType.HR;
                    model.ApprovedByUserCode = CurrentUser.UserCode;
                }
                // Any positive count from SaveElementFinalDetail counts as success.
                bool success = _evaluationTypeEmployeeElementAppService.SaveElementFinalDetail(model) > 0;

                string message = success ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                // Notifications go out only after a successful save with the send flag set. The
                // boolean that SendEmailAndNotifications returns is ignored, so a notification
                // failure does not change the response.
                if (success && model.IsFinalSentToEmployee)
                {
                    SendEmailAndNotifications(model);
                }

                if (success & AppSettings.AuditingDataEnabled)
                {
                    // The record is reloaded after saving so that the audit after-image reflects
                    // what was stored, not what was posted.
                    var newEntity = _evaluationTypeEmployeeElementAppService.GetById(model.EvaluationTypeEmployeeElementCode.GetValueOrDefault());
                    LogDataSave(oldEntity, newEntity);
                }
                return Json(new { success, message });

            }
            catch (Exception exp)
            {
                // Any exception is written to the error log, and the client gets the generic error
                // message instead of the exception text.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Err, "Save Approval Evaluation Elements Employee Error");

                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }
        }


        /// <summary>
        /// Captures the request, user code and both connection strings on the request thread before
        /// starting the thread. The lambda then uses these locals rather than reading them from the
        /// controller later.
        /// </summary>
        private void LogDataSave(EvaluationTypeEmployeeElementModel oldEntity, EvaluationTypeEmployeeElementModel newEntity)
        {
            var request = HttpContext.Request;
            var userId = CurrentUser.UserCode; var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            //write in another thread to improve performance
            var thread = new Thread(t =>
            {
                List<LoggingModel> loggingList = new List<LoggingModel>();

                // With no before-image, the whole record is logged as one Create entry.
                if (oldEntity == null)
                {
                    LoggingModel log = new LoggingModel
                    {
                        NewEntity = newEntity,
                        Remarks = "Employee Express an opinion in Evaluation Elements ",
                        RemarksAr = "ابداء رأى الموظف فى عناصر التقييم",
                        AuditType = AuditTypes.Create
                    };

                    loggingList.Add(log);

                }
                else
                {
                    // The detail lists are copied before the entities' detail properties are set
                    // to null. The master entry then holds only header fields, and the details are
                    // logged as separate entries.
                    List<EvaluationTypeEmployeeElementDetailModel> oldDetailsEntity = new List<EvaluationTypeEmployeeElementDetailModel>(oldEntity.EvaluationTypeEmployeeElementDetails);
                    List<EvaluationTypeEmployeeElementDetailModel> newDetailsEntity = new List<EvaluationTypeEmployeeElementDetailModel>(newEntity.EvaluationTypeEmployeeElementDetails);
                    //Exclude detail array  

                    oldEntity.EvaluationTypeEmployeeElementDetails = null; newEntity.EvaluationTypeEmployeeElementDetails = null;

                    string remarks = "Updating Employee Express an opinion in Evaluation Elements";
                    string remarksAr = "تعديل ابداء رأى الموظف فى عناصر التقييم";


                    //update master log

                    LoggingModel masterLog = new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update
                    };

                    loggingList.Add(masterLog);

                    // Details are not matched by key. Every old row is logged as Delete and every
                    // new row as Create. Example: 3 old and 4 new rows give 1 master, 3 Delete and
                    // 4 Create entries, 8 in total.
                    foreach (EvaluationTypeEmployeeElementDetailModel oldEntityChild in oldDetailsEntity)
                    {
                        loggingList.Add(new LoggingModel
                        {
                            OldEntity = oldEntityChild,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Delete,
                        });
                    }

                    foreach (EvaluationTypeEmployeeElementDetailModel newEntityChild in newDetailsEntity)
                    {
                        loggingList.Add(new LoggingModel
                        {
                            NewEntity = newEntityChild,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Create,
                        });
                    }
                }
                LogAsync(request, userId, SystemMenus.ApprovalEvaluationElementsEmployee, loggingList, connectionString, loggingConnectionString);
            }) { IsBackground = true };

            // The thread is marked as a background thread, so it does not keep the process alive.
            // The action returns without waiting for it.
            thread.Start();
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.ApprovalEvaluationElementEmployeeDelete))
            {
                return View(UnAuthorized);
            }

            try
            {
                bool success = false;
                string message;
                EvaluationTypeEmployeeElementModel oldEntity = null;
                // The before-image must be read before Remove, because afterwards the record can
                // no longer be loaded for the audit entry.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _evaluationTypeEmployeeElementAppService.GetById(id);
                }

                // Only a positive count from Remove counts as a successful delete. A zero count
                // returns DeleteFailed without logging.
                if (_evaluationTypeEmployeeElementAppService.Remove(id) > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    message = ValidationMessageRes.DeleteFailed;
                }
                if (success && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
                return Json(new { success, message });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Err, "Delete Approval Evaluation Elements Employee Error");
            }
            // Reached only when an exception was caught above, because both the success and the
            // failed paths return inside the try block.
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Writes a single Delete entry holding the whole removed record, on a background thread
        /// like LogDataSave.
        /// </summary>
        private void LogDataDelete(EvaluationTypeEmployeeElementModel oldEntity)
        {
            var request = HttpContext.Request;
            var userId = CurrentUser.UserCode; var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            //write in another thread to improve performance
            var thread = new Thread(t =>
            {
                //Create log
                string remarks = "Removing Employee Express an opinion in Evaluation Elements";
                string remarksAr = "حذف ابداء رأى الموظف فى عناصر التقييم";
                List<LoggingModel> loggingList = new List<LoggingModel>();
                loggingList.Add(new LoggingModel { OldEntity = oldEntity, Remarks = remarks, RemarksAr = remarksAr, AuditType = AuditTypes.Delete, });
                LogAsync(request, userId, SystemMenus.ApprovalEvaluationElementsEmployee, loggingList, connectionString, loggingConnectionString);

            }) { IsBackground = true };

            thread.Start();
        }




        /// <summary>
        /// Recipients are the users linked to the record's employee. All HR users are added when
        /// the FinalEvaluationToEmployee stage has IsSendToHr set. The lists are joined without
        /// removing duplicates. Any exception is written to the console and reported as false.
        /// </summary>
        public bool SendEmailAndNotifications(EvaluationTypeEmployeeElementModel model)
        {
            try
            {

                var reportInstanceManagerCodeList = new List<int?> { model.EmployeeCode };
                var notifiedUsers = new SecurityUserRepository(ConnectionString, CurrentLanguage).GetEmployeesUsers(reportInstanceManagerCodeList);
                // The stage settings row decides whether HR users are added as recipients.
                var notiffModel = _evaluationTypeEmployeeElementAppService.GetNotifEvaluationStageById((int)EvaluationStageA.FinalEvaluationToEmployee);
                if(notiffModel.IsSendToHr)
                {
                    var hrUsers = new SecurityUserRepository(ConnectionString, CurrentLanguage).GetUsersIsHr();
                    notifiedUsers.AddRange(hrUsers);
                }

                // The evaluation type and period supply the names and dates that are placed into
                // the template.
                EvaluationTypeModel evaluationType = _evaluationTypeAppService.GetById(model.EvaluationTypeCode);
                EvaluationPeriodModel evaluationPeriod = _evaluationTypeAppService.GetEvaluationPeriodById(model.EvaluationPeriodCode);

                //generates email template
                var emailTemplate = GetEmailTemplate(evaluationType, evaluationPeriod);

                SendEmailAndNotification(model.EvaluationTypeEmployeeElementCode.GetValueOrDefault(), notifiedUsers, emailTemplate);
                return true;
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex);
                return false;
            }


        }


        /// <summary>
        /// Gets email template of final evaluation elements sent to the employee
        /// </summary>
        /// <param name="evaluationType"></param>
        /// <param name="evaluationPeriod"></param>
        /// <returns></returns>
        private EmailTemplateModel GetEmailTemplate(EvaluationTypeModel evaluationType, EvaluationPeriodModel evaluationPeriod)
        {
            // The template is looked up by notification type, and its Razor body is rendered with
            // the type names and period dates.
            var notificationTypeCode = (int)NotificationTypes.FinalEvaluationElementsEmployee;
            EmailTemplateModel emailTemplate = new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate(notificationTypeCode);

            SendNotificationToMangerFields fields = new SendNotificationToMangerFields();
            fields.EvaluationTypeAr = evaluationType.Arabic_Name;
            fields.EvaluationTypeEn = evaluationType.Name;
            // Dates are formatted as yyyy-MM-dd. A null date becomes DateTime's default, giving
            // "0001-01-01".
            fields.PeriodFromDate = evaluationPeriod.PeriodFromDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            fields.PeriodToDate = evaluationPeriod.PeriodToDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            //send parameters to generate custom email template
            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);
            return emailTemplate;
        }


        /// <summary>
        /// Saves notification with its users, then sends the email to them
        /// </summary>
        /// <param name="entityCode"></param>
        /// <param name="notifiedUsers"></param>
        /// <param name="emailTemplate"></param>
        private void SendEmailAndNotification(int entityCode, List<SecurityUserModel> notifiedUsers, EmailTemplateModel emailTemplate)
        {
            // Stores one notification for all recipients first. The email is sent only if that
            // store succeeds and at least one mail address results.
            var connectionString = ConnectionString;
            // Holds the current language, which is what the Languages parameter of
            // SendNotificationToUsers and NotificationRepository expects.
            var loggingConnectionString = CurrentLanguage;
            // A branch without an email files folder maps the empty string, which is the
            // application root.
            var templateResourcesPath = Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? "");

            //saving notification

            if (SendNotificationToUsers(connectionString, loggingConnectionString, entityCode, emailTemplate, notifiedUsers))
            {
                //Send email
                List<MailAddress> list = GetToMailingList(notifiedUsers);
                if (list != null && list.Any())
                {
                    // The email is sent with the rendered subject and body, the mapped resources
                    // folder for embedded images, and this screen's name and record code.
                    SendMailWithEmbeddedImagesAsync(connectionString, list, null, null,
                        emailTemplate.Subject, emailTemplate.Body, templateResourcesPath, "ApprovalEvaluationElementsEmployee", entityCode, 8);
                }
            }
        }


        /// <summary>
        /// Saves notification and its users
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="loggingConnectionString"></param>
        /// <param name="entityCode"></param>
        /// <param name="emailTemplate"></param>
        /// <param name="users"></param>
        /// <returns></returns>
        private bool SendNotificationToUsers(string connectionString, Languages loggingConnectionString, int entityCode, EmailTemplateModel emailTemplate, List<SecurityUserModel> users)
        {
            // An empty or null recipient list counts as success and stores nothing.
            if (users == null || users.Count == 0)
            {
                return true;
            }
            // One notification carries a user row per recipient, each marked unread. A user
            // present in both the employee and HR lists gets two rows. CreatedBy is fixed at 1,
            // and the link points to the EvaluationEmployeeElement index in the Appraisal area.
            var global = new NotificationModel
            {
                NotificationTypeCode = emailTemplate.EmailTemplateTypeCode,
                EntityCode = entityCode,
                Subject = emailTemplate.Subject,
                Body = emailTemplate.Body,
                CreatedBy = 1,
                CreationDate = GetClientDateTime(DateTime.UtcNow),
                NotificationUrl = Url.Action("Index", "EvaluationEmployeeElement", new { area = "Appraisal" })
            };
            foreach (var user in users)
            {
                global.NotificationUsers.Add(new NotificationUserModel
                {
                    UserCode = user.SecurityUserCode.GetValueOrDefault(),
                    IsReaded = false
                });
            }

            NotificationRepository repository = new NotificationRepository(connectionString, loggingConnectionString);
            repository.Add(global);
            // Success depends on the repository's OperationResult after Add being positive.
            return repository.OperationResult > 0;
        }

        /// <summary>
        /// Read-only view of the record's final detail rows, found by building a search that holds
        /// only the record id.
        /// </summary>
        public ActionResult Details(int id)
        {
            var search = new EvaluationTypeEmployeeSearch();
            search.Id = id;
            List<EvaluationTypeEmployeeElementFinalDetailModel> model = _evaluationTypeEmployeeElementAppService.GetEmployeeEvaluationEvaluateFinal(CurrentLanguage, search);
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }



        /// <summary>
        /// Opens the final evaluation form for the record, as a partial view for AJAX callers.
        /// </summary>
        public ActionResult EmployeeFinalEvaluation(int id)
        {
            var search = new EvaluationTypeEmployeeSearch();
            search.Id = id;
            EvaluationTypeEmployeeElementModel model = _evaluationTypeEmployeeElementAppService.GetById(id);
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }


        /// <summary>
        /// Grid source for the final evaluation form. It uses the same service query as Details,
        /// with the client's search.
        /// </summary>
        public ActionResult EmployeeFinalEvaluation_Read([DataSourceRequest] DataSourceRequest request, EvaluationTypeEmployeeSearch search)
        {
            var list = _evaluationTypeEmployeeElementAppService.GetEmployeeEvaluationEvaluateFinal(CurrentLanguage, search);

            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        [HttpPost]
        public ActionResult SaveEmployeeFinalEvaluation(EvaluationTypeEmployeeElementModel model)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.ApprovalEvaluationElementEmployeeSave)) { return View(UnAuthorized); }

            try
            {
                // The approver, the final-evaluated flag and the date are stamped on the posted
                // model before saving. Nothing here checks ModelState.
                model.EvaluateApprovedByUserCode = CurrentUser.UserCode;
                model.IsFinalEvaluated = true;
                model.FinalEvaluateDate = GetClientDateTime(DateTime.UtcNow);
                EvaluationTypeEmployeeElementModel oldEntity = null;
                // As in Save, the before-image is read only for an existing record with auditing
                // on.
                if (model.EvaluationTypeEmployeeElementCode.HasValue && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _evaluationTypeEmployeeElementAppService.GetById(model.EvaluationTypeEmployeeElementCode.GetValueOrDefault());
                }
                bool success = _evaluationTypeEmployeeElementAppService.SaveElementFinalDetail(model) > 0;

                string message = success ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                if (success)
                {

                    // The notification goes out before the items are updated. A notification
                    // failure is swallowed and does not stop the update.
                    SendEmailAndNotificationForEvaluation(model);

                    // Distinct category and element codes from the posted final rows limit which
                    // evaluation items get updated.
                    var appraiseCategoryCodes = model.EvaluationTypeEmployeeElementFinalDetails.Select(x => x.AppraisalCategoryCode).Distinct().ToList();
                    var appraisalElementCodes =  model.EvaluationTypeEmployeeElementFinalDetails.Select(x => x.AppraisalElementCode).Distinct().ToList();

                    // Finds the employee evaluations for this type, period, employee and
                    // categories, then loads their items for the current user's employee code.
                    // Only items whose element appears in the final rows are kept.
                    var codeList = _employeeEvaluationAppService.GetEmployeeEvaluationCategoryList(model.EvaluationTypeCode, model.EvaluationPeriodCode, model.EmployeeCode, appraiseCategoryCodes);
                    var employeeItems = _employeeEvaluationItemAppService.GetEmployeeEvaluationItem(codeList, CurrentUser.EmployeeCode.GetValueOrDefault()).Where(x => appraisalElementCodes.Contains(x.AppraisalElementCode)).ToList();


                    // Each kept item takes the NewActualValue of the first final row with the same
                    // element code. A null becomes the type's default value, and each item is
                    // saved on its own. Example: a final row for element 12 with a new value of 80
                    // sets that item's ActualValue to 80.
                    employeeItems.ForEach(x =>
                    {
                        var actualValue = model.EvaluationTypeEmployeeElementFinalDetails.FirstOrDefault(w => w.AppraisalElementCode == x.AppraisalElementCode).NewActualValue;
                        x.ActualValue = actualValue.GetValueOrDefault();
                        _employeeEvaluationItemAppService.Save(x);

                    });

                }

                // Unlike Save, nothing is audited when there was no before-image, so posts without
                // a record code write no log.
                if (success & AppSettings.AuditingDataEnabled && oldEntity != null)
                {
                    var newEntity = _evaluationTypeEmployeeElementAppService.GetById(model.EvaluationTypeEmployeeElementCode.GetValueOrDefault());
                    LogEvaluationDataSave(oldEntity, newEntity);
                }
                return Json(new { success, message });

            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Err, "Save Approval Evaluation Elements Employee Error");

                return Json(new { success = false, message = ValidationMessageRes.GeneralError });
            }
        }







        /// <summary>
        /// Follows the same flow as SendEmailAndNotifications, but reads the
        /// UserSendFinalEvaluation stage settings and uses the final evaluation template.
        /// </summary>
        public bool SendEmailAndNotificationForEvaluation(EvaluationTypeEmployeeElementModel model)
        {
            try
            {

                var reportInstanceManagerCodeList = new List<int?> { model.EmployeeCode };
                var notifiedUsers = new SecurityUserRepository(ConnectionString, CurrentLanguage).GetEmployeesUsers(reportInstanceManagerCodeList);
                var notiffModel = _evaluationTypeEmployeeElementAppService.GetNotifEvaluationStageById((int)EvaluationStageA.UserSendFinalEvaluation);
                if (notiffModel.IsSendToHr)
                {
                    var hrUsers = new SecurityUserRepository(ConnectionString, CurrentLanguage).GetUsersIsHr();
                    notifiedUsers.AddRange(hrUsers);
                }
                
                EvaluationTypeModel evaluationType = _evaluationTypeAppService.GetById(model.EvaluationTypeCode);
                EvaluationPeriodModel evaluationPeriod = _evaluationTypeAppService.GetEvaluationPeriodById(model.EvaluationPeriodCode);

                //generates email template
                var emailTemplate = GetEmailTemplateForEvaluation(evaluationType, evaluationPeriod);

                SendEmailAndNotification(model.EvaluationTypeEmployeeElementCode.GetValueOrDefault(), notifiedUsers, emailTemplate);
                return true;
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex);
                return false;
            }


        }


        /// <summary>
        /// Gets email template of the employee's final evaluation
        /// </summary>
        /// <param name="evaluationType"></param>
        /// <param name="evaluationPeriod"></param>
        /// <returns></returns>
        private EmailTemplateModel GetEmailTemplateForEvaluation(EvaluationTypeModel evaluationType, EvaluationPeriodModel evaluationPeriod)
        {
            // Differs from GetEmailTemplate only in the notification type, which selects a
            // different stored template.
            var notificationTypeCode = (int)NotificationTypes.FinalEvaluationElementsEmployeeForEvaluation;
            EmailTemplateModel emailTemplate = new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate(notificationTypeCode);

            SendNotificationToMangerFields fields = new SendNotificationToMangerFields();
            fields.EvaluationTypeAr = evaluationType.Arabic_Name;
            fields.EvaluationTypeEn = evaluationType.Name;
            fields.PeriodFromDate = evaluationPeriod.PeriodFromDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            fields.PeriodToDate = evaluationPeriod.PeriodToDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            //send parameters to generate custom email template
            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);
            return emailTemplate;
        }



        /// <summary>
        /// Pairs each old final row with the new row that has the same FinalDetailCode and logs
        /// each pair as an Update. An old row with no match is logged with a null new side, and new
        /// rows with no old match get no child entry.
        /// </summary>
        private void LogEvaluationDataSave(EvaluationTypeEmployeeElementModel oldEntity, EvaluationTypeEmployeeElementModel newEntity)
        {
            var request = HttpContext.Request;
            var userId = CurrentUser.UserCode; var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            //write in another thread to improve performance
            var thread = new Thread(t =>
            {
                List<LoggingModel> loggingList = new List<LoggingModel>();

                string remarks = " Employee given an opinion in Evaluation";
                string remarksAr = " ابداء رأى الموظف فى  التقييم";

                // The final rows must be enumerated before both detail collections are set to null
                // below, or there would be nothing to pair.
                foreach (var oldEntityChild in oldEntity.EvaluationTypeEmployeeElementFinalDetails)
                {
                   var newEntityChild = newEntity.EvaluationTypeEmployeeElementFinalDetails.FirstOrDefault(x => x.FinalDetailCode == oldEntityChild.FinalDetailCode);
                    loggingList.Add(new LoggingModel
                    {
                        NewEntity = newEntityChild,
                        OldEntity = oldEntityChild,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update,
                    });
                }


                // Both detail collections are cleared on both entities, so the master Update entry
                // carries only header fields.
                newEntity.EvaluationTypeEmployeeElementDetails = null; oldEntity.EvaluationTypeEmployeeElementDetails = null;
                newEntity.EvaluationTypeEmployeeElementFinalDetails = null; oldEntity.EvaluationTypeEmployeeElementFinalDetails = null;
                //update master log

                LoggingModel masterLog = new LoggingModel
                {
                    NewEntity = newEntity,
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Update
                };

                loggingList.Add(masterLog);
                LogAsync(request, userId, SystemMenus.ApprovalEvaluationElementsEmployee, loggingList, connectionString, loggingConnectionString);
            })
            { IsBackground = true };

            // Started as a background thread, as in LogDataSave, so the response does not wait for
            // the audit write.
            thread.Start();
        }



        #endregion

    }
}
