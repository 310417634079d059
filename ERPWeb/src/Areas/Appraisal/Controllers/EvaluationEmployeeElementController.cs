/*
 * Serves the employee-facing screens where an employee gives an opinion on the appraisal elements
 * of an evaluation type and period, and later on the final evaluation built from them. Grid reads
 * go to the evaluation app service. A new record's detail rows are instead built from the
 * employee's department, position and section elements, filtered by the evaluation type's category
 * elements. Both save paths turn the posted per-row IsApproved flags into an approval type: any
 * ticked row means Employee, none means Final. After a successful save they notify managers,
 * evaluators and optionally HR users. When auditing is enabled, each write is compared with a
 * snapshot taken before it and logged on a background thread, using request values captured on the
 * request thread.
 */
using Models.Appraisal;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using ERPWeb.Controllers;
using Models.Base;
using Models.Base.Resources;
using BLL.Base;
using Models.Common;
using System.Collections.Generic;
using System;
using Models.Appraisal.Resources;
using ERPWeb.Helper;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using BLL.Common;
using System.Linq;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// Controller built on BaseController, which supplies CheckAuthorization, CurrentUser,
    /// CurrentLanguage, the connection strings, paging conversion, GetClientDateTime and the mail,
    /// notification and LogAsync helpers used below.
    /// </summary>
    public class EvaluationEmployeeElementController : BaseController
    {
        /// <summary>
        /// Main service for the employee's evaluation element records: reads, saves, removes,
        /// duplicate and time-window checks, and the notification stage flags.
        /// </summary>
        private readonly BLL.Appraisal.IEvaluationTypeEmployeeElementAppService _evaluationTypeEmployeeElementAppService;
        private readonly BLL.Appraisal.IEvaluationTypeAppService _evaluationTypeAppService;
        /// <summary>
        /// Supplies the position-based appraisal elements used to build detail rows when no record
        /// exists yet.
        /// </summary>
        private readonly BLL.Appraisal.IDepartmentAppraisalElementAppService _departmentAppraisalElement;
        private readonly BLL.Appraisal.IAppraisalCategoryAppService _appraisalCategoryAppService;
        /// <summary>
        /// Used only to find the managers to notify for an evaluation type and period.
        /// </summary>
        private readonly BLL.Appraisal.IEvaluationTypeElementCategoryAppService _evaluationTypeElementCategoryAppService;

        /// <summary>
        /// The services are injected and stored as they are; none is used until an action runs.
        /// </summary>
        public EvaluationEmployeeElementController(BLL.Appraisal.IEvaluationTypeEmployeeElementAppService evaluationTypeEmployeeElementAppService
                                        , BLL.Appraisal.IEvaluationTypeAppService evaluationTypeAppService
                                        , BLL.Appraisal.IDepartmentAppraisalElementAppService departmentAppraisalElement
                                        , BLL.Appraisal.IAppraisalCategoryAppService appraisalCategoryAppService, BLL.Appraisal.IEvaluationTypeElementCategoryAppService evaluationTypeElementCategoryAppService)
        {
            _evaluationTypeEmployeeElementAppService = evaluationTypeEmployeeElementAppService;
            _evaluationTypeAppService = evaluationTypeAppService;
            _departmentAppraisalElement = departmentAppraisalElement;
            _appraisalCategoryAppService = appraisalCategoryAppService;
            _evaluationTypeElementCategoryAppService = evaluationTypeElementCategoryAppService;
        }

        #region Index
        /// <summary>
        /// The Audit attribute decorates only this action, and the page needs the view privilege.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.ViewApprovalEvaluationElementsEmployee))
                return View(UnAuthorized);

            return View();
        }
        /// <summary>
        /// Feeds the main grid. It has no privilege check of its own and depends on the employee
        /// filter set below.
        /// </summary>
        public ActionResult EvaluationEmployeeElement_Read([DataSourceRequest]DataSourceRequest request, EvaluationTypeEmployeeSearch search)
        {
            // Whatever EmployeeId the client posts is overwritten, so the listing is always scoped
            // to the signed-in user's employee code.
            search.EmployeeId = CurrentUser.EmployeeCode;
            // The Kendo request is turned into the service's paging request, and the paged result
            // is turned back into a DataSourceResult for the grid.
            var result = _evaluationTypeEmployeeElementAppService.GetAll(CurrentLanguage, search, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Chooses the row source in order: stored rows for an existing record id, then rows built
        /// from the employee's position for a chosen evaluation type, otherwise an empty grid.
        /// </summary>
        [HttpPost]
        public ActionResult EvaluationEmployeeElementDetail_Read([DataSourceRequest]DataSourceRequest request, EvaluationTypeEmployeeSearch search)
        {
            var modelLst = new List<EvaluationTypeEmployeeElementDetailModel>();
            // Both null and 0 count as "no record", so a zero id falls through to the
            // build-from-position branch.
            if (search.Id != null && search.Id != 0)
            {

                // A record whose approval type is Final keeps its rows in the final-detail
                // collection (see Save), so those rows are read instead of the ordinary detail
                // rows.
                if (_evaluationTypeEmployeeElementAppService.GetById(search.Id ?? 0).ApprovedByTypeCode == (int)ApproveByType.Final)
                {
                    modelLst = _evaluationTypeEmployeeElementAppService.GetEvaluationTypeEmployeeElementFinalDetailLst(CurrentLanguage, search);
                }
                else
                {
                    modelLst = _evaluationTypeEmployeeElementAppService.GetEvaluationTypeEmployeeElementDetail(CurrentLanguage, search);
                }
                return Json(modelLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            // Reached only when no record id was given. A type code of 0 or less leaves modelLst
            // empty.
            if (search.EvaluationTypeCode != null && search.EvaluationTypeCode > 0)
            {
                PositionsAppraisalElementSrch myModel = new PositionsAppraisalElementSrch();
                // The employee repository is created here with the controller's connection string
                // and language rather than injected.
                var repo = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);
                // Value throws InvalidOperationException when the signed-in user has no employee
                // code, and there is no try block in this action.
                myModel.EmployeeId = CurrentUser.EmployeeCode.Value;
                var emp = repo.GetById(myModel.EmployeeId);
                myModel.DepartmentCode = emp.DepartmentCode;
                myModel.PositionCode = emp.PositionCode;
                myModel.SectionCode = emp.SectionCode;
                // Only Competencies elements are requested, whatever the evaluation type.
                myModel.ElementTypeCode = (int)AppraisalElementType.Competencies;
                myModel.EvaluationTypeCode = search.EvaluationTypeCode ?? 0;
                myModel.EvaluationPeriodCode = search.EvaluationPeriodCode ?? 0;

                // Category codes for the evaluation type are materialised and copied into the
                // filter's own list, so the position query is limited to those categories.
                var lst = _evaluationTypeEmployeeElementAppService.GetEvaluationCategoryForManager(search.EvaluationTypeCode ?? 0).ToList();
                myModel.appraisalCategoryCodesList = new List<int>();
                myModel.appraisalCategoryCodesList.AddRange(lst);

                // Asks for open elements only.
                myModel.IsClosed = false;
                var employeeEvaluationItemModels = _departmentAppraisalElement.GetPositionsAppraisalElements(CurrentLanguage, myModel).ToList();
                var evTypeElementCategoryDetailElementList = _evaluationTypeEmployeeElementAppService.GetEvaluationTypeElementCategoryDetailElements(search);
                // Keeps the position elements whose code appears in the evaluation type's category
                // element list. For example, position elements 5, 7 and 9 against a list of 7 and
                // 9 give two rows. Every row starts with IsApproved true, the "no objection" state
                // that Save reads.
                modelLst = employeeEvaluationItemModels.Where(p => evTypeElementCategoryDetailElementList.Contains(p.AppraisalElementCode)).Select(p => new EvaluationTypeEmployeeElementDetailModel()
                {
                    AppraisalCategoryCode = p.AppraisalCategoryCode,
                    AppraisalElementCode = p.AppraisalElementCode,
                    ElementDescription = p.AppraisalElementDescName,
                    CategoryName = p.AppraisalCategoryName,
                    ElementName = p.AppraisalElementName,
                    TargetValue = (int)p.TargetValue,
                    IsApproved = true
                }).ToList();
            }

            // Also serves the case where neither an id nor a type code was supplied, which returns
            // an empty result.
            return Json(modelLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Add

        /// <summary>
        /// The required privilege depends on the id: a supplied id needs the edit privilege, a
        /// missing id needs the add privilege.
        /// </summary>
        public ActionResult Save(int? id)
        {

            var privilege = id.HasValue ? AppraisalPrivileges.EditApprovalEvaluationElementsEmployee : AppraisalPrivileges.AddApprovalEvaluationElementsEmployee;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            EvaluationTypeEmployeeElementModel model;
            // Uses the client's local time rather than UTC for the audit stamps on the form model.
            var localNow = GetClientDateTime(DateTime.UtcNow);
            if (id != null)
            {
                // For an existing record only the modification fields are stamped. For a new
                // record only the creation fields are stamped.
                model = _evaluationTypeEmployeeElementAppService.GetById(id.GetValueOrDefault());
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = localNow;
            }
            else
            {
                model = new EvaluationTypeEmployeeElementModel();
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = localNow;
            }

            // A direct browser request gets the full view and an AJAX request gets the partial
            // used inside a popup.
            if (!Request.IsAjaxRequest())
                return View(model);

            return PartialView(model);
        }

        /// <summary>
        /// Both add and edit post here, guarded by the express-opinion privilege rather than the
        /// add or edit privileges checked by the GET action.
        /// </summary>
        [HttpPost]
        public ActionResult Save(EvaluationTypeEmployeeElementModel model)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.ExpressOpinionApprovalEvaluationElementsEmployee))
                return View(UnAuthorized);

            // Validation failures come back as JSON with r false, not as a view.
            if (!ModelState.IsValid)
                return Json(new { r = false, msg = GetModelError() });

            try
            {

                // Rejects a record that already exists for this evaluation type and period.
                if (_evaluationTypeEmployeeElementAppService.CheckEvaluationTypeExistWithPeriod(model))
                {
                    return Json(new { r = false, msg = EvaluationTypeRes.MsgEvaluationTypeEmployeeElementSavedBefor });
                }
                // Rejects the post when the service says the employee may not give an opinion now
                // for this type and period.
                if (!_evaluationTypeEmployeeElementAppService.CheckEmpCanAddOpinionEvaluationElement(model.EvaluationTypeCode, model.EvaluationPeriodCode))
                {
                    return Json(new { r = false, msg = EvaluationTypeRes.MsgEmpCantAddOpinionEvaluationElement });
                }
                EvaluationTypeEmployeeElementModel oldEntity = null;
                // The old snapshot is taken before any change, and only for an existing record
                // when auditing is on. It stays null for new records, which LogDataSave treats as
                // an add.
                if (model.EvaluationTypeEmployeeElementCode != null && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _evaluationTypeEmployeeElementAppService.GetById(model.EvaluationTypeEmployeeElementCode ?? 0);
                }
                // A ticked row means the employee objects to it. Its flag is then inverted before
                // storing, so [true,false,true] is saved as [false,true,false] with approval type
                // Employee. With no ticked row the set is accepted as Final.
                if (model.EvaluationTypeEmployeeElementDetails.Any(p => p.IsApproved))
                {
                    model.ApprovedByTypeCode = (int)ApproveByType.Employee;
                    model.EvaluationTypeEmployeeElementDetails.ForEach(p => { p.IsApproved = !p.IsApproved; });
                }
                else
                {
                    model.ApprovedByTypeCode = (int)ApproveByType.Final;
                    // On acceptance each row is copied into a final-detail row carrying its
                    // comment and target value. A null record code becomes 0.
                    model.EvaluationTypeEmployeeElementFinalDetails = model.EvaluationTypeEmployeeElementDetails.Select(p => new EvaluationTypeEmployeeElementFinalDetailModel()
                    {

                        EvaluationTypeEmployeeElementCode = p.EvaluationTypeEmployeeElementCode ?? 0,
                        AppraisalCategoryCode = p.AppraisalCategoryCode,
                        AppraisalElementCode = p.AppraisalElementCode,
                        Comment = p.Comment,
                        TargetValue = p.TargetValue
                    }).ToList();
                    // After this the model carries only final rows, matching the Final branch of
                    // EvaluationEmployeeElementDetail_Read.
                    model.EvaluationTypeEmployeeElementDetails = null;
                }

                if (model.IsSentToManger)
                {
                    //Save Date After Send To Manger 
                    var localNow = GetClientDateTime(DateTime.UtcNow);
                    model.SendToMangerDate = localNow;

                }


                // The service result counts as success only when it is greater than 0.
                bool r = _evaluationTypeEmployeeElementAppService.Save(model) > 0;
                var msg = r ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                // Managers are notified only after a successful save that was sent to the manager.
                // The notifier's bool result is ignored, so a mail failure never changes the
                // response.
                if (r && model.IsSentToManger)
                {
                    SendEmailAndNotifications(model);

                }
                if (r && AppSettings.AuditingDataEnabled)
                {
                    // The new state is reloaded from the store, so the log reflects what was saved
                    // rather than what was posted.
                    var newEntity = _evaluationTypeEmployeeElementAppService.GetById(model.EvaluationTypeEmployeeElementCode ?? 0);
                    // Chooses which child collection to diff, matching the Final branch taken
                    // above.
                    bool isFinal = model.ApprovedByTypeCode == (int)ApproveByType.Final;
                    LogDataSave(oldEntity, newEntity, isFinal);
                }

                return Json(new { r, msg });

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Approval Evaluation Elements Employee Error");
            }
            return Json(new { r = false, msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds the audit entries for a save and hands them to LogAsync on a background thread so
        /// the response is not delayed.
        /// </summary>
        private void LogDataSave(EvaluationTypeEmployeeElementModel oldEntity, EvaluationTypeEmployeeElementModel newEntity, bool isFinal)
        {
            // Request, user code and both connection strings are read here, on the request thread,
            // and captured by the lambda, so the thread works only with values from this request.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(new ParameterizedThreadStart((t) =>
            {
                List<Models.Base.LoggingModel> logs = new List<Models.Base.LoggingModel>();
                // A missing snapshot means a new record, logged as one Add entry carrying the
                // whole new entity.
                if (oldEntity is null)
                {
                    logs.Add(new Models.Base.LoggingModel()
                    {
                        NewEntity = newEntity,
                        Remarks = "Employee Express an opinion in Evaluation Elements " ,
                        RemarksAr = "ابداء رأى الموظف فى عناصر التقييم",
                        AuditType = AuditTypes.Add
                    });
                }
                else
                {
                    if (isFinal)
                    {
                        LogDataEditFinalDetails(oldEntity, newEntity, logs);

                    }
                    else
                    {
                        LogDataEditDetails(oldEntity, newEntity, logs);
                    }

                }
                LogAsync(request, userCode, SystemMenus.EvaluationElmentsEmployee, logs, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };

            thread.Start();
        }

        /// <summary>
        /// Logs an edit as one Modify entry for the header, then a Delete for every old detail row
        /// and an Add for every new one, rather than pairing rows. Old 3 rows and new 2 rows give 1
        /// + 3 + 2 = 6 entries. Both detail collections must be non-null, because the List copy
        /// constructor throws on null.
        /// </summary>
        private static void LogDataEditDetails(EvaluationTypeEmployeeElementModel oldEntity, EvaluationTypeEmployeeElementModel newEntity, List<Models.Base.LoggingModel> logs)
        {
            var oldChilds = new List<Models.Appraisal.EvaluationTypeEmployeeElementDetailModel>(oldEntity.EvaluationTypeEmployeeElementDetails);
            var newChilds = new List<Models.Appraisal.EvaluationTypeEmployeeElementDetailModel>(newEntity.EvaluationTypeEmployeeElementDetails);
            // The children are copied out first and then detached, so the header Modify entry is
            // logged without its detail rows.
            oldEntity.EvaluationTypeEmployeeElementDetails = null;
            newEntity.EvaluationTypeEmployeeElementDetails = null;

            var remarks = "Updating Employee Express an opinion in Evaluation Elements" ;
            var remarksAr = "تعديل ابداء رأى الموظف فى عناصر التقييم";

            logs.Add(new Models.Base.LoggingModel()
            {
                NewEntity = newEntity,
                OldEntity = oldEntity,
                Remarks = remarks,
                RemarksAr = remarksAr,
                AuditType = AuditTypes.Modify
            });

            foreach (var oldEntityChild in oldChilds)
            {
                logs.Add(new Models.Base.LoggingModel()
                {
                    OldEntity = oldEntityChild,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });

            }

            foreach (var newEntityChild in newChilds)
            {
                logs.Add(new Models.Base.LoggingModel()
                {
                    NewEntity = newEntityChild,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Add
                });

            }
        }

        /// <summary>
        /// Follows the same header, delete-all and add-all pattern as LogDataEditDetails, but for
        /// the final-detail rows. Both final-detail collections must be non-null for the copies to
        /// succeed.
        /// </summary>
        private static void LogDataEditFinalDetails(EvaluationTypeEmployeeElementModel oldEntity, EvaluationTypeEmployeeElementModel newEntity, List<Models.Base.LoggingModel> logs)
        {
            var oldChilds = new List<EvaluationTypeEmployeeElementFinalDetailModel>(oldEntity.EvaluationTypeEmployeeElementFinalDetails);
            var newChilds = new List<EvaluationTypeEmployeeElementFinalDetailModel>(newEntity.EvaluationTypeEmployeeElementFinalDetails);
            oldEntity.EvaluationTypeEmployeeElementDetails = null;
            newEntity.EvaluationTypeEmployeeElementDetails = null;

            var remarks = "Updating Employee Express an opinion in Evaluation Elements" ;
            var remarksAr = "تعديل ابداء رأى الموظف فى عناصر التقييم";

            logs.Add(new Models.Base.LoggingModel()
            {
                NewEntity = newEntity,
                OldEntity = oldEntity,
                Remarks = remarks,
                RemarksAr = remarksAr,
                AuditType = AuditTypes.Modify
            });

            foreach (var oldEntityChild in oldChilds)
            {
                logs.Add(new Models.Base.LoggingModel()
                {
                    OldEntity = oldEntityChild,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });

            }

            foreach (var newEntityChild in newChilds)
            {
                logs.Add(new Models.Base.LoggingModel()
                {
                    NewEntity = newEntityChild,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Add
                });

            }
        }

        #endregion

        #region Delete
        /// <summary>
        /// The delete result is returned as JSON with the same r and msg shape as Save.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.DeleteApprovalEvaluationElementsEmployee))
                return View(UnAuthorized);

            try
            {
                bool r = false;
                string msg;
                EvaluationTypeEmployeeElementModel oldEntity = null;
                // The snapshot must be read before Remove, because afterwards the record can no
                // longer be loaded.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _evaluationTypeEmployeeElementAppService.GetById(id);
                }
                if (_evaluationTypeEmployeeElementAppService.Remove(id) > 0)
                {
                    r = true;
                    msg = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    msg = ValidationMessageRes.DeleteFailed;
                }

                // Audit logging happens only when at least one row was removed.
                if (r && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }

                return Json(new { r, msg });

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Approval Evaluation Elements Employee Error");
            }
            return Json(new { r = false, msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Writes a single Delete entry holding the pre-delete snapshot, captured and run on a
        /// background thread as in LogDataSave.
        /// </summary>
        private void LogDataDelete(EvaluationTypeEmployeeElementModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var thread = new Thread(new ParameterizedThreadStart((t) =>
            {
                string remarks = "Removing Employee Express an opinion in Evaluation Elements" ;
                string remarksAr = "حذف ابداء رأى الموظف فى عناصر التقييم";
                List<Models.Base.LoggingModel> logs = new List<Models.Base.LoggingModel>();

                logs.Add(new Models.Base.LoggingModel()
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });

                LogAsync(request, userCode, SystemMenus.EvaluationElmentsEmployee, logs, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };

            thread.Start();
        }
        #endregion

        #region Send  email
        /// <summary>
        /// The recipients are the managers for the type and period, plus all HR users when that
        /// stage is flagged for HR. The template depends on whether the record ended Final. Any
        /// exception is written to the console and reported as false instead of being thrown.
        /// </summary>
        public bool SendEmailAndNotifications(EvaluationTypeEmployeeElementModel model)
        {
            try
            {
                var notifiedUsers = _evaluationTypeElementCategoryAppService.GetManger(ConnectionString, model.EvaluationTypeCode, model.EvaluationPeriodCode);
                EvaluationTypeModel evaluationType = _evaluationTypeAppService.GetById(model.EvaluationTypeCode);
                EvaluationPeriodModel evaluationPeriod = _evaluationTypeAppService.GetEvaluationPeriodById(model.EvaluationPeriodCode);
                bool isApproved = model.ApprovedByTypeCode == (int)ApproveByType.Final;
                EmailTemplateModel emailtemplate = GetEmailTemplate(evaluationType, evaluationPeriod,isApproved);
                // The notification stage record decides whether HR users are added; it is looked
                // up for every send.
                if (_evaluationTypeEmployeeElementAppService.GetNotifEvaluationStageById((int)NotificationExpressEvaluationElements.HrUsersAndDepartmentEmployeesResult).IsSendToHr)
                {
                    var hrUsers = new SecurityUserRepository(ConnectionString, CurrentLanguage).GetUsersIsHr();
                    notifiedUsers.AddRange(hrUsers);
                }
                // A null record code is sent as entity code 0.
                SendEmailAndNotification(model.EvaluationTypeEmployeeElementCode ?? 0, notifiedUsers, emailtemplate);

                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
        }
        /// <summary>
        /// Picks the template type from the Final flag and loads it in the current language. It
        /// then renders the body through RazorParse with the type names in both languages and the
        /// period dates.
        /// </summary>
        private EmailTemplateModel GetEmailTemplate(EvaluationTypeModel evaluationType, EvaluationPeriodModel evaluationPeriod, bool isApproved)
        {
            int emailTemplateTypeCode = 0;
            //isApproved === isWithdrawal
            if (isApproved)
            {
                emailTemplateTypeCode = (int)EmailTemplatesTypes.OpinionWasExpressedInTheEvaluationWithdrawal;
            }
               
            else
                emailTemplateTypeCode = (int)EmailTemplatesTypes.OpinionWasExpressedInTheEvaluation;
            EmailTemplateModel template = new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate(emailTemplateTypeCode);
            var model = new SendNotificationToMangerFields();
            model.EvaluationTypeAr = evaluationType.Arabic_Name;
            model.EvaluationTypeEn = evaluationType.Name;
            // A null period date becomes DateTime's default value and renders as "0001-01-01".
            model.PeriodFromDate = evaluationPeriod.PeriodFromDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            model.PeriodToDate = evaluationPeriod.PeriodToDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            template.Body = template.Body.RazorParse(model);
            return template;
        }
        /// <summary>
        /// Stores the in-app notification first. Mail goes out only when that step reports success,
        /// and only to the addresses GetToMailingList returns.
        /// </summary>
        private void SendEmailAndNotification(int entityCode, List<Models.Common.SecurityUserModel> notifiedUsers, EmailTemplateModel emailTemplate)
        {
            var connectionString = ConnectionString;
            // Despite its name, loggingConnectionString holds CurrentLanguage and is passed on as
            // the notification repository's language argument.
            var loggingConnectionString = CurrentLanguage;
            // An unset EmailFilesFolder maps to the application root through the empty path.
            string mailPath = Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? "");
            var isNotificationSend = SendNotificationToUsers(connectionString, loggingConnectionString, entityCode, emailTemplate, notifiedUsers);
            if (isNotificationSend)
            {
                var usersListMails = GetToMailingList(notifiedUsers);
                if (usersListMails != null && usersListMails.Any())
                {
                    // The mail is sent asynchronously with no CC or BCC lists and is always tagged
                    // with the OpinionWasExpressedInTheEvaluation notification type, whichever
                    // template was used.
                    SendMailWithEmbeddedImagesAsync(connectionString, usersListMails, null, null, emailTemplate.Subject, emailTemplate.Body, mailPath,
                        "OpinionWasExpressedInTheEvaluation", entityCode, (int)NotificationTypes.OpinionWasExpressedInTheEvaluation);
                }
            }
        }
        /// <summary>
        /// Creates one notification record holding one unread NotificationUser row per recipient,
        /// pointing at the ApprovalEvaluationElementFinal index page.
        /// </summary>
        private bool SendNotificationToUsers(string connectionString, Languages loggingConnectionString, int entityCode, EmailTemplateModel emailTemplate
            , List<SecurityUserModel> users)
        {
            // An empty or null recipient list still counts as success, so the caller moves on to
            // its mailing step.
            if (users == null || users.Count == 0) return true;//There is no user to notify but the operation done 
            var notificationModel = new NotificationModel
            {
                NotificationTypeCode = emailTemplate.EmailTemplateTypeCode,
                EntityCode = entityCode,
                Subject = emailTemplate.Subject,
                Body = emailTemplate.Body,
                CreatedBy = CurrentUser.UserCode,
                CreationDate = GetClientDateTime(DateTime.UtcNow),
                NotificationUrl = Url.Action("Index", "ApprovalEvaluationElementFinal", new { area = "Appraisal" })
            };
            foreach (var item in users)
            {
                notificationModel.NotificationUsers.Add(new NotificationUserModel
                {
                    UserCode = item.SecurityUserCode.GetValueOrDefault(),
                    IsReaded = false,
                });
            }

            var repo = new NotificationRepository(connectionString, loggingConnectionString);
            repo.Add(notificationModel);
            // Success is judged from the repository's OperationResult after Add, not from a return
            // value.
            return repo.OperationResult > 0;
        }

        #endregion
        /// <summary>
        /// Loads the record by id for the evaluation form and returns the full view or the AJAX
        /// partial, as Save does.
        /// </summary>
        public ActionResult EmployeeEvaluation(int id)
        {
            EvaluationTypeEmployeeSearch search = new EvaluationTypeEmployeeSearch();
            search.Id = id;
            var model = _evaluationTypeEmployeeElementAppService.GetById(id);
            if (!Request.IsAjaxRequest())
                return View(model);

            return PartialView(model);
        }
        /// <summary>
        /// Returns the final evaluation rows for the posted search with no paging on the service
        /// side; ToDataSourceResult pages and sorts in memory.
        /// </summary>
        public ActionResult EmployeeEvaluation_Read([DataSourceRequest]DataSourceRequest request, EvaluationTypeEmployeeSearch search)
        {
            var modelLst = _evaluationTypeEmployeeElementAppService.GetEmployeeEvaluationEvaluateFinal(CurrentLanguage, search);
            return Json(modelLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Records the employee's opinion on the final evaluation, reading the IsApproved flags on
        /// the final-detail rows the same way Save reads the detail rows.
        /// </summary>
        [HttpPost]
        public ActionResult SaveEmployeeEvaluation(EvaluationTypeEmployeeElementModel model)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.ExpressOpinionApprovalEvaluationElementsEmployee))
                return View(UnAuthorized);

            try
            {
                EvaluationTypeEmployeeElementModel oldEntity = null;
                if (model.EvaluationTypeEmployeeElementCode != null && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = _evaluationTypeEmployeeElementAppService.GetById(model.EvaluationTypeEmployeeElementCode ?? 0);
                }

                // Any ticked row means Employee, and all flags are inverted before saving. With
                // none ticked the approval type is Final and the current user is recorded as the
                // approver. For example, [false,false] becomes Final.
                if (model.EvaluationTypeEmployeeElementFinalDetails.Any(p => p.IsApproved))
                {
                    model.EvaluateApprovedByTypeCode = (int)ApproveByType.Employee;
                    model.EvaluationTypeEmployeeElementFinalDetails.ForEach(p => { p.IsApproved = !p.IsApproved; });
                }
                else
                {
                    model.EvaluateApprovedByTypeCode = (int)ApproveByType.Final;
                    model.EvaluateApprovedByUserCode = CurrentUser.UserCode;
                }
                bool r = _evaluationTypeEmployeeElementAppService.SaveElementFinalDetail(model) > 0;
                var msg = r ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                // Unlike Save, the evaluator is notified after every successful save, with no
                // send-to-manager flag.
                if (r)
                {
                    SendEmailAndNotificationForEvaluation(model);

                }
                // Auditing also requires a snapshot, so a post without a record code is saved but
                // not logged.
                if (r && AppSettings.AuditingDataEnabled && oldEntity != null)
                {
                    var newEntity = _evaluationTypeEmployeeElementAppService.GetById(model.EvaluationTypeEmployeeElementCode ?? 0);
                    LogEvaluationDataSave(oldEntity, newEntity);
                }

                return Json(new { r, msg });

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Approval Evaluation Elements Employee Error");
            }
            return Json(new { r = false, msg = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Notifies the user who did the evaluation, plus HR users when the EvaluationResults stage
        /// is flagged for HR. Errors are printed to the console and reported as false.
        /// </summary>
        public bool SendEmailAndNotificationForEvaluation(EvaluationTypeEmployeeElementModel model)
        {
            try
            {
                var toUsers = new List<int>();
                // A missing evaluator code is looked up as user id 0.
                toUsers.Add(model.EvaluatedByUserCode ?? 0);
                var notifiedUsers = new SecurityUserRepository(ConnectionString, CurrentLanguage).GetUsersByIds(toUsers);
                if (_evaluationTypeEmployeeElementAppService.GetNotifEvaluationStageById((int)NotificationExpressEvaluationElements.EvaluationResults).IsSendToHr)
                {
                    var hrUsers = new SecurityUserRepository(ConnectionString, CurrentLanguage).GetUsersIsHr();
                    notifiedUsers.AddRange(hrUsers);
                }
                var evaluationType = _evaluationTypeAppService.GetById(model.EvaluationTypeCode);
                var evaluationPeriod = _evaluationTypeAppService.GetEvaluationPeriodById(model.EvaluationPeriodCode);
                // The template choice follows the evaluation approval type set in
                // SaveEmployeeEvaluation, not ApprovedByTypeCode.
                bool isApproved = model.EvaluateApprovedByTypeCode == (int)ApproveByType.Final;
                EmailTemplateModel emailtemplate = GetEmailTemplateForEvaluation(evaluationType, evaluationPeriod, isApproved);
                SendEmailAndNotification(model.EvaluationTypeEmployeeElementCode ?? 0, notifiedUsers, emailtemplate);

                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
        }

        /// <summary>
        /// Does the same work as GetEmailTemplate, but chooses between the two evaluation-opinion
        /// template types.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForEvaluation(EvaluationTypeModel evaluationType, EvaluationPeriodModel evaluationPeriod, bool isApproved)
        {
            int emailTemplateTypeCode = 0;
            //isApproved === isWithdrawal
            if (isApproved)
                emailTemplateTypeCode = (int)EmailTemplatesTypes.OpinionExpressedEvaluationWithdrawal;
           
            else
                emailTemplateTypeCode = (int)EmailTemplatesTypes.OpinionExpressedEvaluation;
            EmailTemplateModel template = new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate(emailTemplateTypeCode);
            var model = new SendNotificationToMangerFields();
            model.EvaluationTypeAr = evaluationType.Arabic_Name;
            model.EvaluationTypeEn = evaluationType.Name;
            model.PeriodFromDate = evaluationPeriod.PeriodFromDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            model.PeriodToDate = evaluationPeriod.PeriodToDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            template.Body = template.Body.RazorParse(model);
            return template;
        }

        /// <summary>
        /// Logs one Modify entry per old final row, paired with the new row that has the same
        /// FinalDetailCode, followed by one Modify entry for the header.
        /// </summary>
        private void LogEvaluationDataSave(EvaluationTypeEmployeeElementModel oldEntity, EvaluationTypeEmployeeElementModel newEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(new ParameterizedThreadStart((t) =>
            {
                List<Models.Base.LoggingModel> logs = new List<Models.Base.LoggingModel>();
                string remarks = " Employee given an opinion in Evaluation";
                string remarksAr = " ابداء رأى الموظف فى  التقييم";

                // The pairing runs over the old rows, so an old row with no match gets a null
                // NewEntity, and rows present only in the new entity get no entry of their own.
                foreach (var oldEntityChild in oldEntity.EvaluationTypeEmployeeElementFinalDetails)
                {
                    logs.Add(new Models.Base.LoggingModel()
                    {
                        NewEntity = newEntity.EvaluationTypeEmployeeElementFinalDetails.FirstOrDefault(x => x.FinalDetailCode == oldEntityChild.FinalDetailCode),
                        OldEntity = oldEntityChild,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Modify
                    });
                }

                // The collections are detached only after the row loop has read them, so the
                // header entry is logged without children. Reversing the order would make the loop
                // read null.
                newEntity.EvaluationTypeEmployeeElementDetails = null;
                oldEntity.EvaluationTypeEmployeeElementDetails = null;
                newEntity.EvaluationTypeEmployeeElementFinalDetails = null;
                oldEntity.EvaluationTypeEmployeeElementFinalDetails = null;
                logs.Add(new Models.Base.LoggingModel()
                {
                    NewEntity = newEntity,
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Modify
                });

                LogAsync(request, userCode, SystemMenus.EvaluationElmentsEmployee, logs, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };

            thread.Start();
        }
    }
}
