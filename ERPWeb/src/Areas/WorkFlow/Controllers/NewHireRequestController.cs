/*
 * Serves the pages and JSON endpoints for new-hire workflow requests: the grids, the add/edit
 * form, save, delete, cancel, signature and report views, and several lookup lists. The POST Save
 * action runs its checks in order: privileges, the ownership and approval lock,
 * configuration-driven validation, duplicates, contract dates and mandatory documents. It then
 * writes the request, its approval signature chain and the copied files inside one transaction
 * scope. Only after that commit does it send email, write audit logs, push mobile notifications
 * and refresh the workflow hub. Cancel creates a new Canceling-type copy of a request and builds
 * its signatures with the same signature builder. Audit logging and Firebase notifications run on
 * background threads, using values captured before each thread starts.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATO.Utilities;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using System.Data;
using static Models.WorkFlow.Resources.NewHireRequestRes;
using System.Resources;
using ContractModel = Models.WorkFlow.ApiDto.ContractModel;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Each action creates its repositories per call from the controller's ConnectionString and
    /// CurrentLanguage, so no repository or request data is kept in fields between calls.
    /// </summary>
    public class NewHireRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Request type used by the mail, hub, delegation and attachment-path helpers;
        /// RequestTypeInt is the same value as an int for repository lookups, signature links and
        /// notification payloads.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.NewHireRequest;
        private const int RequestTypeInt = (int)RequestType.NewHireRequest;



        [Audit]
        public ActionResult Index()
        {
            // Without the ViewNewHireRequest privilege, View(UnAuthorized) is returned in place of
            // the list page.
            return CheckAuthorization((int)WorkFlowPrivileges.ViewNewHireRequest) ? View() : View(UnAuthorized);
        }

        #region Form Methods

        /// <summary>
        /// Grid read for the request list. The search model's user and employee codes are
        /// overwritten with the signed-in user's, so values posted by the client for them are
        /// ignored. The Kendo paging and sorting request is converted to the repository's paging
        /// request, and Total carries the full count so the grid can draw its pager from one page
        /// of items.
        /// </summary>
        public ActionResult NewHireRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchEmployeeId = CurrentUser.EmployeeCode;

            NewHireRequestRepository repo = new NewHireRequestRepository(ConnectionString, CurrentLanguage);
            PagingResult<NewHireRequestModel> result = repo.GetAll(searchModel, ConvertDataSourceRequestToPagingRequest(request));
            DataSourceResult dataSourceResult = new DataSourceResult()
            {
                Data = result.Items,
                Total = result.Count
            };
            return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// newHireRequestCode may be null, as it is for a form that has not been saved yet, and is
        /// passed to the repository unchanged; ToDataSourceResult then applies the grid's paging
        /// and sorting to the returned list.
        /// </summary>
        public ActionResult gridKeeping_Read([DataSourceRequest] DataSourceRequest request, int? newHireRequestCode)
        {
            List<KeepingModel> model = new NewHireRequestRepository(ConnectionString, CurrentLanguage).GetKeepingHireRequest(newHireRequestCode);
            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Differs from the detail read below only in the flag passed to GetDocumentsFiles (false
        /// here, true there) and in accepting a null request code.
        /// </summary>
        public ActionResult gridDocumentsFiles_Read([DataSourceRequest] DataSourceRequest request, int? newHireRequestCode)
        {
            List<NewHireRequestFilesModel> model = new NewHireRequestRepository(ConnectionString, CurrentLanguage).GetDocumentsFiles(newHireRequestCode, false);
            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult gridDocumentsFilesDetail_Read([DataSourceRequest] DataSourceRequest request, int newHireRequestCode)
        {
            List<NewHireRequestFilesModel> model = new NewHireRequestRepository(ConnectionString, CurrentLanguage).GetDocumentsFiles(newHireRequestCode, true);
            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult gridPositionCondition_Read([DataSourceRequest] DataSourceRequest request, string positionCode, int? newHireRequestCode)
        {
            // With no position selected there is nothing to look up, so a JSON null is returned
            // instead of a DataSourceResult. Otherwise the repository receives the position
            // together with the request code, which is null for a request that has not been saved
            // yet.
            if (string.IsNullOrEmpty(positionCode))
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }
            else
            {
                List<NewHireRequestConditionModel> model = new NewHireRequestRepository(ConnectionString, CurrentLanguage).GetNewHirePositionCondition(positionCode, newHireRequestCode);
                return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Builds the add/edit form. A null id means add and needs AddNewHireRequest; any id means
        /// edit and needs EditNewHireRequest. On edit, the stored request is loaded and stamped
        /// with the modifier and the modification time. On add, a new model is seeded with
        /// defaults, the next employee code and the user's approval track. Both paths then fill the
        /// ViewBag lookups and a minimum hiring date for the view.
        /// </summary>
        public ActionResult Save(int? id, string pageRef)
        {
            var privilege = (id == null) ? WorkFlowPrivileges.AddNewHireRequest : WorkFlowPrivileges.EditNewHireRequest;
            if (!CheckAuthorization((int)privilege))
            { return View(UnAuthorized); }

            NewHireRequestRepository repo = new NewHireRequestRepository(ConnectionString, CurrentLanguage);
            // Client-local time derived from UTC; it feeds both the Gregorian and the Hijri stamps
            // so both describe the same moment.
            DateTime currentDate = GetClientDateTime(DateTime.UtcNow);

            // A missing pageRef defaults to "R"; any other value reaches the view unchanged.
            ViewBag.PageRef = string.IsNullOrEmpty(pageRef) ? "R" : pageRef;

            NewHireRequestModel model;
            if (id != null)
            {
                // id is known to be non-null inside this branch, so the ?? 0 fallback is never
                // used.
                model = repo.GetById(id ?? 0);

                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = currentDate;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(currentDate);

                // The AddOrganizationStructureFrom setting is stored as text, converted to a short
                // and cast to OrganizationStructureLevel; it decides which organisation field the
                // edit form needs filled in.
                var checkSetOrgInRequest = (OrganizationStructureLevel)Convert.ToInt16(CommonHelper.GetConfigParameter(SystemParameterNames.AddOrganizationStructureFrom).ConfigValue);

                // When the structure does not start at Department, the form needs Org5Code. It is
                // not read from the request itself but taken as the FatherCode of the request's
                // Org4 lookup entry.
                if (checkSetOrgInRequest != OrganizationStructureLevel.Department)
                {
                    BLL.WorkFlow.LookupRepository lookup = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage);
                    model.Org5Code = lookup.GetOrg4ById(model.Org4Code).FatherCode;
                }
                else
                {
                    // At Department level, a request without a location falls back to the
                    // signed-in user's location so the edit form does not open with an empty
                    // location.
                    model.LocationCode = model.LocationCode == null ? CurrentUser.LocationCode : model.LocationCode;
                }

                // Users without EditAllNewHireRequest may only change their own Normal requests
                // that have no approvals yet; otherwise CantEdit is set for the view. The POST
                // Save repeats the same test and rejects the save, so this flag only shapes the
                // form.
                if (!CheckAuthorization((int)WorkFlowPrivileges.EditAllNewHireRequest))
                {
                    var checkModelData = repo.GetDetailsById(id.GetValueOrDefault());

                    if (checkModelData.HaveAnyApproval || checkModelData.MainType != ((byte)RequestMainTypes.Normal) || checkModelData.CreatedBy != CurrentUser.UserCode)
                    {
                        model.CantEdit = true;
                    }
                }
            }
            else
            {
                // New requests start as Normal type with both approvals NA, male gender and the
                // creator and creation stamps. The WFGetNextEmployeeCodeFromEmployee setting
                // chooses whether the proposed employee code comes from the employee repository or
                // from the new-hire repository.
                model = new NewHireRequestModel()
                {
                    MainType = (byte)RequestMainTypes.Normal,
                    DepartmentApproval = (byte)RequestApproval.NA,
                    HRApproval = (byte)RequestApproval.NA,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = currentDate,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(currentDate),
                    GenderCode = (byte)Genders.Male,
                    EmployeeCode = Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFGetNextEmployeeCodeFromEmployee).ConfigValue)
                        ? new EmployeeRepository(ConnectionString, CurrentLanguage).GetNextEmployeeCode()
                        : repo.GetNextEmployeeCode()
                };
                // Only a user linked to an employee has a track. The employee's track for the
                // new-hire request type preselects the approval track, and TrackCode becomes 0
                // when the track has no id.
                if (CurrentUser.EmployeeCode != null)
                {
                    EmployeeTrackModel track = new EmployeeTrackRepository(ConnectionString, CurrentLanguage).GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt);
                    model.TrackName = track.TrackName;
                    model.TrackCode = track.TrackId == null ? 0 : track.TrackId.GetValueOrDefault();
                }
            }

            // Lookups read by the form's dropdowns and salary grid; Details fills the same Basis,
            // currency and condition-category entries.
            BLL.Common.LookupRepository lookupRepo = new BLL.Common.LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.Basis = lookupRepo.GetSalaryBasis(true);
            ViewBag.CurriencesRates = lookupRepo.GetCurriencesRates();
            ViewBag.Curriences = lookupRepo.GetCurriences();

            ConditionCategoryRepository conditionCategoryRepository = new ConditionCategoryRepository(ConnectionString, CurrentLanguage);
            ViewBag.ConditionCategory = conditionCategoryRepository.GetAll();

            BLL.WorkFlow.LookupRepository lookupRepository = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.DocumentsTypes = lookupRepository.GetDocumentsTypes();

            // The minimum hiring date combines the closing year and month from the finger-print
            // repository with a day of the month taken from WFStartPeriodTransaction. The year
            // must be read first because the month lookup needs it. For example, closing month 4
            // and a setting of 21 give the 21st of month 4 in the closing year. The DateTime
            // constructor throws when the setting is larger than that month's length.
            var _PeriodTransaction = Convert.ToInt32(CommonHelper.GetConfigParameter(SystemParameterNames.WFStartPeriodTransaction).ConfigValue);
            FingerPrintRequestRepository fingerPrintRequestRepository = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage);
            int yearPeriodTransaction = fingerPrintRequestRepository.GetClosingYear();
            int monthPeriodTransaction = fingerPrintRequestRepository.GetClosingMonth(yearPeriodTransaction);
            ViewBag.MinHiringDate = new DateTime(yearPeriodTransaction, monthPeriodTransaction, _PeriodTransaction);

            return View(model);
        }

        /// <summary>
        /// Saves a new or edited request and returns a Tuple of a success flag and a message as
        /// JSON. Each validation failure returns before anything is written. The writes share one
        /// transaction, and the side effects (email, audit, mobile push, hub) happen only after the
        /// transaction has committed.
        /// </summary>
        [HttpPost]
        public ActionResult Save(NewHireRequestModel model)
        {
            // Both add and edit are gated here by SendNewHireRequest, whereas the GET form checks
            // AddNewHireRequest or EditNewHireRequest.
            if (!CheckAuthorization((int)WorkFlowPrivileges.SendNewHireRequest))
            { return View(UnAuthorized); }

            NewHireRequestRepository repo = new NewHireRequestRepository(ConnectionString, CurrentLanguage);
            // Server-side form of the edit lock. Without EditAllNewHireRequest, an existing
            // request is rejected if it has any approval, is not of Normal type (a cancellation,
            // for example) or was created by another user.
            if (model.NewHireRequestCode != null && !CheckAuthorization((int)WorkFlowPrivileges.EditAllNewHireRequest))
            {
                var detailsModel = repo.GetDetailsById(model.NewHireRequestCode ?? 0);

                if (detailsModel.HaveAnyApproval || detailsModel.MainType != ((byte)RequestMainTypes.Normal) || detailsModel.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new Tuple<bool, string>(false, WFCommonRes.MsgCantEditRequestHaveAction));
                }
            }

            // Must run before ModelState.IsValid, because it drops the entries, and with them the
            // validation errors, for fields that the configuration or the user's privileges make
            // optional.
            RemoveUnRequiredData(model.GenderCode);
            if (!ModelState.IsValid)
            { return Json(new Tuple<bool, string>(false, GetModelError())); }

            // Employee codes must be unique across requests. On edit, the request's own record is
            // excluded so that re-saving it with its current code passes; on add, the code is null
            // and every stored request is compared.
            if (repo.GetAll().Where(p => model.NewHireRequestCode == null || p.NewHireRequestCode != model.NewHireRequestCode).Where(p => p.EmployeeCode == model.EmployeeCode).Count() > 0)
            {
                return Json(new Tuple<bool, string>(false, CannotRepeatedEmpCode));
            }

            // Only when recruitment integration is on and the request carries a positive
            // ForeignerUserCode does the repository count other requests for that foreign user;
            // any count above zero blocks the save.
            if (Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.IntegrateWFWithRecruitment).ConfigValue)
                && model.ForeignerUserCode.GetValueOrDefault() > 0
                && repo.CheckForeignerUserCount(model) > 0)
            {
                return Json(new Tuple<bool, string>(false, ForeignerUserDuplicateRequest));
            }

            // The request type record supplies the SendEmailNotification and IsMobile switches
            // that are checked after the save.
            RequestTypeModel typeModel = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);

            // Replaced by SaveRequestSignatures with the user ids that receive the mobile push.
            List<int> userIdz = new List<int>();

            // FirstOrDefault gives null when no contract matches ContractCode, for example when no
            // contract was chosen.
            ContractModel contract = new BLL.Common.LookupRepository(ConnectionString, CurrentLanguage).GetContracts().Where(p => p.ContractCode == model.ContractCode).FirstOrDefault();

            bool checkNewHireContract = Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHireContractDataRequired).ConfigValue);

            // A contract with a positive Period needs an end date after its start date. When
            // contract data is optional, the check applies only if a contract was found; when it
            // is required, the found contract's Period is read directly. For example, equal start
            // and end dates fail because >= includes equality, and a null end date fails as well.
            if (!checkNewHireContract && contract != null && contract.Period > 0 ||
                checkNewHireContract && contract.Period > 0)
            {
                if (model.ContractDate >= model.ContractEndDate || model.ContractEndDate == null)
                {
                    return Json(new Tuple<bool, string>(false, contractDateValidate));
                }
            }

            string retVal = string.Empty;
            List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();
            // Captured before saving because SaveNewHireRequest assigns NewHireRequestCode on add,
            // after which the code is no longer null.
            bool isAdd = model.NewHireRequestCode == null;
            // The pre-save snapshot is read only for edits with auditing enabled. A null value
            // tells LogDataSave to write an insert entry rather than an update.
            NewHireRequestModel oldEntity = isAdd || !AppSettings.AuditingDataEnabled ? null : repo.GetByIdForLog(model.NewHireRequestCode.GetValueOrDefault());


            // When the documents tab is shown, each document type flagged as mandatory must appear
            // at least once among the uploaded files' DocumentsTypeCode values. An empty mandatory
            // list skips the check, and extra, non-mandatory types are accepted.
            if (Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHireDisplayDocumentsTab).ConfigValue))
            {
                var docTypesMandatory = repo.GetDocumentsTypeMandatoryCods();
                if (docTypesMandatory.Any())
                {
                    if (model.WF_NewHireRequestFiles == null || model.WF_NewHireRequestFiles.Count == 0)
                    {
                        return Json(new Tuple<bool, string>(false, MsgMustSelecteDocumentsTypeMandatory));
                    }
                    else
                    {
                        List<int?> selectedDocomentTypeCods = model.WF_NewHireRequestFiles.Select(p => p.DocumentsTypeCode).ToList();

                        if (!docTypesMandatory.All(element => selectedDocomentTypeCods.Contains(element)))
                        {
                            return Json(new Tuple<bool, string>(false, MsgMustSelecteDocumentsTypeMandatory));
                        }
                    }
                }
            }

            bool resultValue;
            // The request row and its signatures are written under one ambient transaction, and
            // Complete is called only when both steps succeed, so a failed signature step also
            // rolls back the request insert or edit. The file copying runs inside the scope, but
            // file system changes are not undone by the rollback.
            using (var ts = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
            {
                // Each step runs only if the previous one returned true, and retVal carries the
                // first failure message back to the client.
                resultValue = SaveNewHireRequest(model, ref retVal);

                if (resultValue)
                    resultValue = SaveRequestSignatures(model, isAdd, ref retVal, ref lstMailAddresses, ref userIdz);

                if (resultValue)
                {
                    // The files are copied before Complete, so an exception here leaves the scope
                    // uncompleted and the database work is rolled back when it is disposed.
                    SaveRequestFile(model);
                    ts.Complete();
                }
            }

            // From here on, nothing runs unless the transaction committed, so no mail or log is
            // produced for a rolled-back save.
            if (resultValue)
            {
                if (typeModel.SendEmailNotification)
                {
                    EmailTemplateModel emailTemplate = GetEmailTemplateForRequest(model, EmailTemplateCodes.WFNewHireRequest, lstMailAddresses);

                    SendMailWithEmbeddedImagesAsync(RequestTypeEnum, model.TrackCode, lstMailAddresses, null, null,
                        emailTemplate.Subject, emailTemplate.Body, model.NewHireRequestCode ?? 0);
                }
                // On success retVal is replaced by the success message; on failure it keeps the
                // message set by the step that failed.
                retVal = ValidationMessageRes.SaveSuccessWithSendingEmail;
                if (AppSettings.AuditingDataEnabled)
                {
                    // For an add, NewHireRequestCode now holds the newly assigned key, so the log
                    // reads back the stored row.
                    LogDataSave(model.NewHireRequestCode ?? 0, oldEntity);
                }
            }

            // The mobile push and the workflow hub refresh are sent only for new requests; an edit
            // sends email at most.
            if (resultValue && isAdd)
            {
                if (typeModel.IsMobile)
                {
                    // userIdz holds the distinct user codes chosen by SaveRequestSignatures, and
                    // the mailing list and signature link are the same ones used for the email.
                    FirebaseNotificationCommenModel firebaseNotification = new FirebaseNotificationCommenModel()
                    {
                        UserIdz = userIdz,
                        RequestType = RequestTypeInt,
                        TrackCode = model.TrackCode,
                        MailingList = lstMailAddresses,
                        SignatureLink = GetSignatureLink(RequestTypeInt, model.NewHireRequestCode.GetValueOrDefault()),
                        NotificationTemplateCode = (int)MobileNotificationType.WFNewHireRequest,
                    };

                    SendFirebaseNotification(model, firebaseNotification);
                }

                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new Tuple<bool, string>(resultValue, retVal));
        }

        /// <summary>
        /// Removes ModelState entries, and therefore their validation errors, for field groups that
        /// the configuration makes optional or hides. The groups are the local salary,
        /// administrative data, contract data, salary privilege, passport, ID, military, work-heel
        /// (Cube) and insurance fields. A group is dropped when its tab is hidden or its data is
        /// not required. The military fields are also dropped for female applicants.
        /// TotalSalaryLocal can be removed by more than one rule, and removing a key that is
        /// already gone has no effect.
        /// </summary>
        private void RemoveUnRequiredData(byte genderCode)
        {
            if (!Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WfNewHireCanViewLocalAmount).ConfigValue))
            {
                ModelState.Remove("TotalSalaryLocal");
            }

            if (!Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHireAdministrativeDataRequired).ConfigValue))
            {
                ModelState.Remove("LocationCode");
                ModelState.Remove("DivisionCode");
                ModelState.Remove("DepartmentCode");
                ModelState.Remove("SectionCode");
                ModelState.Remove("PositionCode");
                ModelState.Remove("LevelCode");
                ModelState.Remove("GeneralTypeCode");
            }

            if (!Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHireContractDataRequired).ConfigValue))
            {
                ModelState.Remove("CurrencyCode");
                ModelState.Remove("VacationCalcCode");
                ModelState.Remove("ContractCode");
                ModelState.Remove("HiringDate");
                ModelState.Remove("HiringDateHijri");
                ModelState.Remove("ContractDateHijri");
                ModelState.Remove("ContractDate");
                ModelState.Remove("TotalSalary");
                ModelState.Remove("TotalSalaryLocal");
            }

            // The privileges come from the session's LoggedUser rather than from
            // CheckAuthorization; without ViewAddNewHireRequestSalary the salary totals are not
            // validated.
            var loggedUser = (LoggedUser)Session["LoggedUser"];
            bool viewSalaryPrivilege = loggedUser.UserPrivileges.Any(p => p == ((int)WorkFlowPrivileges.ViewAddNewHireRequestSalary));

            if (!viewSalaryPrivilege)
            {
                ModelState.Remove("TotalSalary");
                ModelState.Remove("TotalSalaryLocal");
            }

            bool checkPassport = Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHirePassportDataRequired).ConfigValue);
            var displayPassportInfo = Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHireDisplayPassportDetailsTab).ConfigValue);
            bool checkID = Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHireIDDataRequired).ConfigValue);

            // The passport fields stay validated only when the passport tab is displayed and
            // passport data is required; if either setting is off, all five fields are removed.
            if (!displayPassportInfo || !checkPassport)
            {
                ModelState.Remove("PassportNumber");
                ModelState.Remove("CurrentAddress");
                ModelState.Remove("ReligionCode");
                ModelState.Remove("PassportIssueDate");
                ModelState.Remove("PassportExpireDate");
            }

            if (!Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHireDisplayIDDetailsTab).ConfigValue) || !checkID)
            {
                ModelState.Remove("IdNumber");
                ModelState.Remove("IdIssueDate");
                ModelState.Remove("IdExpireDate");
                ModelState.Remove("IDAddress");
            }

            bool checkArmy = Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHireArmyDataRequired).ConfigValue);

            // genderCode comes from the posted model, so for a female applicant the military
            // fields are never validated, whatever the two settings say.
            if (!Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHireDisplayMilitaryInfoTab).ConfigValue)
                || !checkArmy || genderCode == (byte)Genders.Female)
            {
                ModelState.Remove("CertificationNumber");
                ModelState.Remove("MilitaryCode");
            }

            bool checkCubeInfo = Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHireWorkHeelDataRequired).ConfigValue);

            if (!Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHireDisplayWorkHeelInfoTab).ConfigValue)
                || !checkCubeInfo)
            {
                ModelState.Remove("CubeCardNo");
                ModelState.Remove("CubeIssuePlace");
                ModelState.Remove("CubeIssueDate");
                ModelState.Remove("CubeSavedDate");
            }

            bool checkInsuranceInfo = Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHireInsuranceDataRequired).ConfigValue);

            if (!Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WF_NewHireDisplayInsuranceInfo).ConfigValue)
                || !checkInsuranceInfo)
            {
                ModelState.Remove("InsuranceCode");
                ModelState.Remove("InsuranceDate");
                ModelState.Remove("InsuranceNumber");
            }
        }

        /// <summary>
        /// Writes the audit trail for a save on a background thread. The request, user code and
        /// both connection strings are copied into locals first, so the thread works from values
        /// taken while the web request was still active.
        /// </summary>
        private void LogDataSave(int newHireRequestCode, NewHireRequestModel oldEntity)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new Thread(delegate (object t)
            {
                // The entity is read back after the commit so that the log shows what was actually
                // stored, including the key assigned on add.
                var entity = new NewHireRequestRepository(connectionString, CurrentLanguage).GetByIdForLog(newHireRequestCode);
                List<LoggingModel> logInfo = new List<LoggingModel>();
                if (oldEntity == null)
                {
                    logInfo.Add(new LoggingModel
                    {
                        NewEntity = entity,
                        Remarks = $"Inserting New Hire request for Employee {entity.EmployeeCode}",
                        RemarksAr = $"إضافة طلب توظيف جديد للموظف {entity.EmployeeCode}",
                        AuditType = AuditTypes.Insert
                    });
                }
                else
                {
                    // Salary details are logged apart from the header. Both lists are copied and
                    // then cleared from the two entities, so the update entry compares only header
                    // fields. Every old detail is then logged as a delete and every new one as an
                    // insert, without pairing them.
                    var oldSalaryDetails = new List<SalaryDetailModel>(oldEntity.SalaryDetails);
                    var newSalaryDetails = new List<SalaryDetailModel>(entity.SalaryDetails);

                    oldEntity.SalaryDetails = null;
                    entity.SalaryDetails = null;

                    var remarks = $"Updating New Hire request for Employee {entity.EmployeeCode}";
                    var remarksAr = $"تعديل طلب توظيف جديد للموظف {entity.EmployeeCode}";

                    logInfo.Add(new LoggingModel
                    {
                        NewEntity = entity,
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update
                    });

                    foreach (var item in oldSalaryDetails)
                    {
                        logInfo.Add(new LoggingModel
                        {
                            OldEntity = item,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Delete
                        });
                    }

                    foreach (var item in newSalaryDetails)
                    {
                        logInfo.Add(new LoggingModel
                        {
                            NewEntity = item,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Insert
                        });
                    }
                }

                // All entries go to LogAsync in one call under the new-hire menu.
                LogAsync(request, userCode, SystemMenus.WFNewHireRequest, logInfo, connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Save NewHireRequest Details
        /// </summary>
        private bool SaveNewHireRequest(NewHireRequestModel model, ref string errorMessage)
        {
            // Before saving, each salary detail gets Arabic and English text from
            // CurrencyNumbering.Convert for the current country; a null LocalAmount is converted
            // as zero.
            var countryCode = CurrentCountry;
            bool flag = true;

            foreach (var salaryDetailModel in model.SalaryDetails)
            {
                salaryDetailModel.LocalAmountNumberingAr = CurrencyNumbering.Convert(salaryDetailModel.LocalAmount ?? 0, (byte)CurrencyNumbers.Arabic, countryCode);
                salaryDetailModel.LocalAmountNumberingEn = CurrencyNumbering.Convert(salaryDetailModel.LocalAmount ?? 0, (byte)CurrencyNumbers.English, countryCode);
            }

            try
            {
                // Edit when a code exists, Add otherwise. Add returns the new key, which is
                // written back to the model so that the signatures, files, mail and logs that
                // follow all use it.
                using (NewHireRequestRepository repo = new NewHireRequestRepository(ConnectionString, CurrentLanguage))
                {
                    if (model.NewHireRequestCode != null)
                    {
                        repo.Edit(model);
                    }
                    else
                    {
                        model.NewHireRequestCode = repo.Add(model);
                    }

                    // An OperationResult of zero or below is treated as a failed write.
                    if (repo.OperationResult <= 0)
                    {
                        errorMessage = ValidationMessageRes.SaveFailed;
                        flag = false;
                    }

                    return flag;
                }
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save New Hire Request Error", false);
                // Exceptions are logged and reported as the general error. Returning false keeps
                // the caller from completing its transaction.
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }

        }

        /// <summary>
        /// Used to put an inactive user's name into signature error messages.
        /// </summary>
        private string GetUserName(int userId)
        {
            var user = new SecurityUserRepository(ConnectionString, CurrentLanguage).GetById(userId);
            return user.UserName;
        }

        /// <summary>
        /// Save New Hire Request Signatures
        /// </summary>
        private bool SaveRequestSignatures(NewHireRequestModel model, bool isAdd, ref string errorMessage, ref List<EmployeeModel> lstMailAddresses, ref List<int> userIdz)
        {
            try
            {
                // Two settings shape the chain. WFDeleteSignatureAndAddInRequestModified lets an
                // edit build signatures too; otherwise they are built only on add.
                // WFTrackAdministrativeStructureRequest resolves each step's user using the
                // request's organisation hierarchy as well as the current employee.
                bool isModifiable = Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFDeleteSignatureAndAddInRequestModified).ConfigValue);
                bool trackAdminStrucureRequest = Convert.ToBoolean(CommonHelper.GetConfigParameter(SystemParameterNames.WFTrackAdministrativeStructureRequest).ConfigValue);

                TrackModel trackBO = new TrackRepository(ConnectionString, CurrentLanguage).GetById(model.TrackCode);
                EmployeeRepository employeeRepo = new EmployeeRepository(ConnectionString, CurrentLanguage);
                EmployeeDelegationRepositry employeeDelegationRepo = new EmployeeDelegationRepositry(ConnectionString, CurrentLanguage);
                List<NewHireRequestSignatureModel> NewHireRequestSignatureList = new List<NewHireRequestSignatureModel>();

                // Number of steps skipped so far. Later stored step numbers are reduced by it so
                // the chain stays consecutive. Example: for steps 1, 2 and 3 with step 2 skippable
                // and unresolved, the chain stores step 1 and step 2 (3 − 1).
                int skippableSteps = 0;
                // Organisation scope used by the hierarchy-based lookup; a null ProjectCode is
                // passed as 0.
                HierarchyRequestTrackModel hirarchy = new HierarchyRequestTrackModel
                {
                    Org4Code = model.Org4Code,
                    Org5Code = model.Org5Code,
                    SectionCode = model.SectionCode,
                    DivisionCode = model.DivisionCode,
                    DepartmentCode = model.DepartmentCode,
                    LocationCode = model.LocationCode,
                    ProjectCode = model.ProjectCode == null ? 0 : model.ProjectCode.GetValueOrDefault(),
                };

                // Ordered track: the lowest-numbered step is resolved first and has no skip path,
                // so failing to find it fails the save. It is stored with Turn 0 and later steps
                // with Turn 2. Only the first signer, or that signer's delegate, is added to the
                // mailing list.
                if (trackBO.IsOrdered)
                {
                    // First throws when the track has no detail rows; the catch below turns that
                    // into the general error.
                    TrackDetailModel trackDetail = trackBO.WF_TrackDetail.OrderBy(p => p.StepNumber).First();

                    EmployeeModel otherUser = new EmployeeModel();

                    if (trackAdminStrucureRequest)
                        otherUser =
                        employeeRepo.GetEmployeeByUserTypeByHirirarcyTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), trackDetail.UserTypeId, trackDetail.UserId, hirarchy);
                    else
                        otherUser =
                         employeeRepo.GetEmployeeByUserType(CurrentUser.EmployeeCode.GetValueOrDefault(), trackDetail.UserTypeId, trackDetail.UserId, "", "");


                    // A returned employee with UserId 0 is treated the same as no employee.
                    if (otherUser == null || otherUser.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }

                    // A delegate for the signer on the request's creation date takes the signer's
                    // place. A delegate row with UserId 0 or an inactive delegate fails the save,
                    // and the original signer must still be active even when a delegate exists.
                    EmployeeModel delegateUser = employeeDelegationRepo.GetDelegatorId(model.CreationDate, otherUser.EmployeeCode, RequestTypeEnum);
                    if (delegateUser != null && delegateUser.UserId == 0)
                    {
                        errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                        return false;
                    }

                    if (delegateUser != null && delegateUser.Active == ((byte)BoolValues.NO))
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(delegateUser.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    if (otherUser.Active == ((byte)BoolValues.NO))
                    {
                        errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), trackDetail.UserTypeName);
                        return false;
                    }

                    // Mail goes to the delegate when there is one, otherwise to the resolved
                    // signer.
                    lstMailAddresses.Add(delegateUser ?? otherUser);

                    // On an edit without the modifiable setting, the mailing list is still filled
                    // but no signatures are built.
                    if (isAdd || isModifiable)
                    {
                        NewHireRequestSignatureList.Add(new NewHireRequestSignatureModel
                        {
                            UserCode = (delegateUser?.UserId ?? otherUser.UserId),
                            StepNumber = trackDetail.StepNumber,
                            Approved = ((byte)RequestApproval.NA),
                            NewHireRequestCode = model.NewHireRequestCode ?? 0,
                            Turn = 0,
                            UserTypeCode = trackDetail.UserTypeId,
                        });

                        EmployeeModel nextStepUser = new EmployeeModel();
                        // Later steps are taken in the track's stored order, filtered to higher
                        // step numbers. Delegation is not looked up for them, and a skippable step
                        // whose user is missing or inactive is passed over and counted.
                        foreach (TrackDetailModel nextStep in trackBO.WF_TrackDetail.Where(p => p.StepNumber > trackDetail.StepNumber))
                        {
                            if (trackAdminStrucureRequest)
                                nextStepUser =
                                employeeRepo.GetEmployeeByUserTypeByHirirarcyTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), nextStep.UserTypeId, nextStep.UserId, hirarchy);
                            else
                                nextStepUser =
                                 employeeRepo.GetEmployeeByUserType(CurrentUser.EmployeeCode.GetValueOrDefault(), nextStep.UserTypeId, nextStep.UserId, "", "");

                            if (nextStepUser == null || nextStepUser.UserId == 0)
                            {
                                if (nextStep.Skippable)
                                {
                                    skippableSteps++;
                                    continue;
                                }
                                errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, nextStep.UserTypeName);
                                return false;
                            }

                            if (nextStepUser.Active == ((byte)BoolValues.NO))
                            {
                                if (nextStep.Skippable)
                                {
                                    skippableSteps++;
                                    continue;
                                }
                                errorMessage = string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(nextStepUser.UserId), nextStep.UserTypeName);
                                return false;
                            }

                            // With IgnoreDuplicateUser, a user already in the chain is not added
                            // again. This does not increase skippableSteps, so the following
                            // numbers keep the gap. Example: step 1 for user 5, step 2 for user 5
                            // and step 3 for user 7 store only step 1 for user 5 and step 3 for
                            // user 7.
                            if (trackBO.IgnoreDuplicateUser && NewHireRequestSignatureList.Any(x => x.UserCode == nextStepUser.UserId))
                            {
                                continue;
                            }

                            NewHireRequestSignatureList.Add(new NewHireRequestSignatureModel
                            {
                                UserCode = nextStepUser.UserId,
                                StepNumber = nextStep.StepNumber - skippableSteps,
                                Approved = ((byte)RequestApproval.NA),
                                NewHireRequestCode = model.NewHireRequestCode ?? 0,
                                Turn = 2,
                                UserTypeCode = nextStep.UserTypeId,
                            });
                        }
                    }
                }
                else
                {
                    // Unordered track: every step is resolved now and stored with Turn 0, and each
                    // resolved signer or delegate goes onto the mailing list so that all of them
                    // are notified together. A missing user or a delegate with UserId 0 is skipped
                    // when the step is skippable and fails the save otherwise.
                    EmployeeModel otherUser = new EmployeeModel();
                    foreach (TrackDetailModel trackDetail in trackBO.WF_TrackDetail)
                    {
                        if (trackAdminStrucureRequest)
                            otherUser =
                            employeeRepo.GetEmployeeByUserTypeByHirirarcyTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), trackDetail.UserTypeId, trackDetail.UserId, hirarchy);
                        else
                            otherUser =
                             employeeRepo.GetEmployeeByUserType(CurrentUser.EmployeeCode.GetValueOrDefault(), trackDetail.UserTypeId, trackDetail.UserId);

                        if (otherUser == null || otherUser.UserId == 0)
                        {
                            if (trackDetail.Skippable)
                            {
                                skippableSteps++;
                                continue;
                            }
                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                            return false;
                        }

                        EmployeeModel delegateUser = employeeDelegationRepo.GetDelegatorId(model.CreationDate, otherUser.EmployeeCode, RequestTypeEnum);
                        if (delegateUser != null && delegateUser.UserId == 0)
                        {
                            if (trackDetail.Skippable)
                            {
                                skippableSteps++;
                                continue;
                            }
                            errorMessage = string.Format(ValidationMessageRes.EmployeeInTrackNotFound, trackDetail.UserTypeName);
                            return false;
                        }
                        lstMailAddresses.Add(delegateUser ?? otherUser);
                        if (isAdd || isModifiable)
                        {
                            NewHireRequestSignatureList.Add(new NewHireRequestSignatureModel
                            {
                                UserCode = (delegateUser?.UserId ?? otherUser.UserId),
                                StepNumber = trackDetail.StepNumber - skippableSteps,
                                Approved = ((byte)RequestApproval.NA),
                                NewHireRequestCode = model.NewHireRequestCode ?? 0,
                                Turn = 0,
                                UserTypeCode = trackDetail.UserTypeId,
                            });
                        }
                    }
                }

                // Nothing is written when the list is empty, as on an edit without the modifiable
                // setting or when every step was skipped, and that counts as success.
                if (NewHireRequestSignatureList.Any())
                {
                    NewHireRequestSignatureRepository repo = new NewHireRequestSignatureRepository(ConnectionString, CurrentLanguage);
                    repo.AddRange(NewHireRequestSignatureList);

                    // The distinct user codes of the signatures passed through WhereIf, with
                    // IsOrdered as its condition and StepNumber == 1 as its filter, replace the
                    // caller's userIdz through the ref parameter.
                    userIdz = NewHireRequestSignatureList.WhereIf(trackBO.IsOrdered, p => p.StepNumber == 1).Select(x => x.UserCode).Distinct().ToList();

                    // Success depends on the repository reporting a positive OperationResult for
                    // the inserted signatures.
                    return repo.OperationResult > 0;
                }

                return true;
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Request Signatures Error", false);
                if (isAdd)
                {
                    // On an add, the request's attachment folder is removed when signature saving
                    // throws; DeleteRequestFile does nothing if the folder does not exist.
                    DeleteRequestFile(model.NewHireRequestCode);
                }
                errorMessage = ValidationMessageRes.GeneralError;
                return false;
            }
        }

        /// <summary>
        /// The template is chosen by its code and the current employee's level, and its Razor body
        /// is rendered with the fields from GetTemplateFields. When the template asks for a subject
        /// suffix, the hire's Arabic or English name is appended after a space. An unrecognised
        /// SubjectAppendCode appends only the space.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForRequest(NewHireRequestModel model, EmailTemplateCodes emailTemplateCodes, List<EmployeeModel> lstMailAddresses)
        {
            string signatureLink = GetSignatureLink((int)RequestType.NewHireRequest, model.NewHireRequestCode.GetValueOrDefault());

            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel currentEmployee = employeeRepository.GetEmployeeName(CurrentUser.EmployeeCode.GetValueOrDefault());

            EmailTemplateRepository emailTemplateBO = new EmailTemplateRepository(ConnectionString, CurrentLanguage);
            // When the current employee is not found, a null level is passed to the template
            // lookup.
            byte? employeeLevel = currentEmployee?.LevelCode;
            
            EmailTemplateModel emailTemplate = emailTemplateBO.GetEmailTemplate((int)emailTemplateCodes, employeeLevel, null);
            NewHireRequestFields templateFields = GetTemplateFields(signatureLink, model, lstMailAddresses, currentEmployee);

            emailTemplate.Body = emailTemplate.Body.RazorParse(templateFields);
            if (emailTemplate.SubjectAppendCode != null)
            {
                string subjectAppendField = string.Empty;

                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.EmployeeNameArabic:
                        subjectAppendField = model.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeName:
                        subjectAppendField = model.Name;
                        break;
                }
                emailTemplate.Subject += " " + subjectAppendField;
            }

            return emailTemplate;
        }

        /// <summary>
        /// Moves uploads from the current user's temp archive folder into the request's folder,
        /// with the employee image placed in an EmployeeImage subfolder. A document with a positive
        /// type code is stored as code_name.ext, otherwise under its plain name, and the model's
        /// FileName is updated to the stored name. Finally, any file in the request folder whose
        /// name is not one of the model's files is deleted, so documents removed from the form
        /// disappear on edit.
        /// </summary>
        private void SaveRequestFile(NewHireRequestModel model)
        {
            if (!string.IsNullOrEmpty(model.EmployeeImage))
            {
                string employeeImageName = Path.GetFileName(model.EmployeeImage);
                DALTATOWeb.Helper.AttachmentHelper.SaveRequestFile(GetEmployeeImagePathAttachment(employeeImageName, model.NewHireRequestCode.GetValueOrDefault(), RequestTypeEnum, out string sourcesPath), sourcesPath, employeeImageName, true);
            }

            if (model.WF_NewHireRequestFiles != null)
            {
                foreach (var item in model.WF_NewHireRequestFiles)
                {
                    string itemFileName = Path.GetFileName(item.FileName);
                    // The temp source is looked up under name_code.ext, while the stored name puts
                    // the code first. Example: cv.pdf with document type 3 is read from the temp
                    // folder as cv_3.pdf and saved as 3_cv.pdf.
                    string fileName = Path.GetFileNameWithoutExtension(itemFileName) + "_" + item.DocumentsTypeCode + Path.GetExtension(itemFileName);
                    string destPath = GetEmployeeOtherFilesPathAttachment(fileName, model.NewHireRequestCode.GetValueOrDefault(), RequestTypeEnum, out string sourceFile);
                    string savedFileName = item.DocumentsTypeCode > 0
                        ? item.DocumentsTypeCode + "_" + Path.GetFileNameWithoutExtension(itemFileName) + Path.GetExtension(itemFileName)
                        : itemFileName;

                    DALTATOWeb.Helper.AttachmentHelper.SaveRequestFile(destPath, sourceFile, savedFileName, false);
                    item.FileName = savedFileName;
                }

                // Same folder as GetEmployeeOtherFilesPathAttachment builds: request type padded
                // to three digits and request code to seven. GetFiles lists only the top level, so
                // the EmployeeImage subfolder is never deleted by this loop.
                string path = Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/{(int)RequestTypeEnum:000}");
                var directory = new DirectoryInfo(Path.Combine(path, (model.NewHireRequestCode ?? 0).ToString("0000000")));

                foreach (var file in directory.GetFiles())
                {
                    if (!model.WF_NewHireRequestFiles.Where(p => p.FileName == file.Name).Any())
                    {
                        file.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the request's document folder and, through sourceFile, the file's path in the
        /// current user's temp archive folder. Only the file-name part of fileName is used.
        /// requestCode is a double formatted with 0000000, so 42 becomes 0000042.
        /// </summary>
        protected string GetEmployeeOtherFilesPathAttachment(string fileName, double requestCode, RequestType requestType, out string sourceFile)
        {
            string destFile = Path.Combine(Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/{(int)requestType:000}"), requestCode.ToString("0000000"));
            sourceFile = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), Path.GetFileName(fileName));

            return destFile;
        }

        /// <summary>
        /// Like the document path, except the destination is an EmployeeImage folder inside the
        /// request folder.
        /// </summary>
        protected string GetEmployeeImagePathAttachment(string fileName, double requestCode, RequestType requestType, out string sourceFile)
        {
            string destFile = Path.Combine(Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/{(int)requestType:000}/{requestCode.ToString("0000000")}"), $"EmployeeImage");
            sourceFile = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), Path.GetFileName(fileName));
            return destFile;
        }

        /// <summary>
        /// Deletion is allowed only when the request has no approvals and was created by the
        /// current user. The Normal-type test used for editing is not applied here, so a creator
        /// can delete a cancellation request. The folder is removed only when the repository
        /// reports affected rows, and only then is the transaction completed.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.DeleteNewHireRequest))
            { return View(UnAuthorized); }

            bool flag = false;
            string retVal;

            try
            {
                NewHireRequestRepository repo = new NewHireRequestRepository(ConnectionString, CurrentLanguage);

                var model = repo.GetDetailsById(id);

                if (model.HaveAnyApproval || model.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new Tuple<bool, string>(false, WFCommonRes.MsgCantDeleteRequestHaveAction));
                }

                NewHireRequestModel entity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The snapshot is read before deletion because the row cannot be read back
                    // once it is deleted.
                    entity = repo.GetByIdForLog(id);
                }
                
                using (var ts = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
                {
                    repo.Delete(id);

                    if (repo.OperationResult > 0)
                    {
                        DeleteRequestFile(id);
                        flag = true;
                    }

                    if (flag)
                    {
                        ts.Complete();
                    }
                }

                retVal = flag ? ValidationMessageRes.DeleteSuccess : ValidationMessageRes.DeleteFailed;
                if (flag && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(entity);
                }
            }
            catch (Exception e)
            {
                flag = false;
                retVal = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete New Hire Request Error", false);
            }

            // The workflow hub is refreshed only after a successful delete.
            if (flag)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new Tuple<bool, string>(flag, retVal));
        }

        private void DeleteRequestFile(int? requestCode)
        {
            string requestPath = Path.Combine(Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}/{ (int)RequestTypeEnum:000}/"), requestCode.GetValueOrDefault().ToString("0000000"));
            if (Directory.Exists(requestPath))
            {
                Directory.Delete(requestPath, true);
            }
        }

        /// <summary>
        /// Logs the deleted request. When that request was a cancellation (CancelRequestNumber
        /// set), a second entry records the cancelled request's Closed flag going from true to
        /// false, the reverse of the entry written by LogDataCancel.
        /// </summary>
        private void LogDataDelete(NewHireRequestModel oldEntity)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            new Thread(delegate (object t)
            {
                var remarks = $"Removing New Hire request for Employee {oldEntity.EmployeeCode}";
                var remarksAr = $"حذف طلب توظيف جديد للموظف {oldEntity.EmployeeCode}";
                List<LoggingModel> logInfo = new List<LoggingModel>();
                logInfo.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks, RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });

                if (oldEntity.CancelRequestNumber != null)
                {
                    logInfo.Add(new LoggingModel
                    {
                        OldEntity = new NewHireRequestModel() { NewHireRequestCode = oldEntity.CancelRequestNumber, Closed = true },
                        Remarks = remarks, RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update,
                        NewEntity = new NewHireRequestModel() { NewHireRequestCode = oldEntity.CancelRequestNumber, Closed = false },
                    });
                }

                LogAsync(request, userCode, SystemMenus.WFNewHireRequest, logInfo, connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }


        /// <summary>
        /// Cancelling loads the request, clears its code and saves it as a new Canceling-type
        /// request that points back to the original through CancelRequestNumber. The copy gets a
        /// new creator, new dates and NA approvals. The repository call returns the new code, and
        /// the signature chain is then built as for a new request, all in one transaction.
        /// </summary>
        [HttpPost]
        public ActionResult Cancel(int id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.CancelNewHireRequest))
            { return View(UnAuthorized); }

            bool result;
            string errorMessage = string.Empty;
            DateTime currentDate = GetClientDateTime(DateTime.UtcNow);
            try
            {
                NewHireRequestRepository repo = new NewHireRequestRepository(ConnectionString, CurrentLanguage);

                NewHireRequestModel model = repo.GetById(id);
                model.NewHireRequestCode = null;
                model.MainType = (byte)RequestMainTypes.Canceling;
                model.Closed = false;
                model.CancelRequestNumber = id;
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = currentDate;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(currentDate);
                model.DepartmentApproval = (byte)RequestApproval.NA;
                model.HRApproval = (byte)RequestApproval.NA;
                // FileName and EmployeeImage are cleared on the copy, and no files are saved for
                // the cancellation.
                model.FileName = null;
                model.EmployeeImage = null;

                var userIds = new List<int>();
                List<EmployeeModel> lstMailAddresses = new List<EmployeeModel>();

                using (var ts = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
                {
                    model.NewHireRequestCode = repo.CancelNewHireRequest(model);

                    if (repo.OperationResult > 0)
                    {
                        // Passing isAdd as true makes the signature chain get written whatever the
                        // modifiable setting says.
                        result = SaveRequestSignatures(model, true, ref errorMessage, ref lstMailAddresses, ref userIds);
                    }
                    else
                    {
                        result = false;
                        errorMessage = NewHireRequestRes.CancelNewHireRequestFailed;
                    }

                    if (result)
                    {
                        ts.Complete();
                    }
                }
                if (result)
                {
                    // Unlike Save, the cancel email is sent without checking the request type's
                    // SendEmailNotification switch.
                    EmailTemplateModel emailTemplate = GetEmailTemplateForRequest(model, EmailTemplateCodes.WFNewHireRequestCancel, lstMailAddresses);

                    SendMailWithEmbeddedImagesAsync(RequestTypeEnum, model.TrackCode, lstMailAddresses, null, null,
                        emailTemplate.Subject, emailTemplate.Body, model.NewHireRequestCode.GetValueOrDefault());

                    errorMessage = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        LogDataCancel(id, model.NewHireRequestCode.GetValueOrDefault());
                    }
                }
            }
            catch (Exception je)
            {
                result = false;
                errorMessage = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(je.ToString(), LogInterface.LogCategory.Error, "Cancel New Hire Request Error", false);
            }

            if (result)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new Tuple<bool, string>(result, errorMessage));
        }

        /// <summary>
        /// Logs the original request going from Closed false to true, then the new cancellation
        /// request as an insert read back from the database.
        /// </summary>
        private void LogDataCancel(int newHireRequestId, int newHireRequestIdCancelled)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            new Thread(delegate (object t)
            {
                var newEntity = new NewHireRequestRepository(connectionString, CurrentLanguage).GetByIdForLog(newHireRequestIdCancelled);
                var remarks = $"Cancelling New Hire request for Employee {newEntity.EmployeeCode}";
                var remarksAr = $"إلغاء طلب توظيف جديد للموظف {newEntity.EmployeeCode}";
                List<LoggingModel> logInfo = new List<LoggingModel>();
                logInfo.Add(new LoggingModel
                {
                    OldEntity = new NewHireRequestModel() { NewHireRequestCode = newHireRequestId, Closed = false },
                    Remarks = remarks, RemarksAr = remarksAr,
                    AuditType = AuditTypes.Update,
                    NewEntity = new NewHireRequestModel() { NewHireRequestCode = newHireRequestId, Closed = true }
                });
                logInfo.Add(new LoggingModel
                {
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Insert,
                    NewEntity = newEntity
                });

                LogAsync(request, userCode, SystemMenus.WFNewHireRequest, logInfo, connectionString, loggingConnectionString);
            })
            { IsBackground = true}.Start();
        }

        public ActionResult NewHireRequestSignatures(int id)
        {
            List<NewHireRequestSignatureModel> signatures = new NewHireRequestSignatureRepository(ConnectionString, CurrentLanguage).GetNewHireRequestSignatures(id);

            // AJAX callers get a partial view for embedding; direct navigation gets the full page.
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(signatures) : View(signatures);
        }

        #endregion

        #region Report Methods


        /// <summary>
        /// Read-only view of a request. It uses the same salary-basis, currency and
        /// condition-category lookups as the form, plus the security users found for the current
        /// user's location and user code.
        /// </summary>
        public ActionResult Details(int id, string pageRef)
        {
            NewHireRequestModel model = new NewHireRequestRepository(ConnectionString, CurrentLanguage).GetById(id);
            BLL.Common.LookupRepository lookupRepo = new BLL.Common.LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.Basis = lookupRepo.GetSalaryBasis(true);

            ViewBag.PageRef = string.IsNullOrEmpty(pageRef) ? "R" : pageRef;

            ConditionCategoryRepository conditionCategoryRepository = new ConditionCategoryRepository(ConnectionString, CurrentLanguage);
            ViewBag.ConditionCategory = conditionCategoryRepository.GetAll();

            ViewBag.CurriencesRates = lookupRepo.GetCurriencesRates();
            ViewBag.Curriences = lookupRepo.GetCurriences();

            SecurityUserRepository repoSecurityUser = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            ViewBag.SecurityUsers = repoSecurityUser.FindUsersByGroup(CurrentUser.LocationCode, CurrentUser.UserCode);

            return View(model);
        }

        /// <summary>
        /// WFNewHirePrintReportForm picks the report. The standard form receives the bare id, while
        /// the other report receives a query-style where clause built from the id. Because id is a
        /// long, the appended text contains only digits and possibly a minus sign. Non-AJAX
        /// requests get the Report view without any code set.
        /// </summary>
        public ActionResult NewHireRequestDetails(long id)
        {
            var printReportType = Convert.ToInt32(CommonHelper.GetConfigParameter(SystemParameterNames.WFNewHirePrintReportForm).ConfigValue);
            
            if (Request.IsAjaxRequest())
            {
                if (printReportType == (int)DocumentPrintingReports.WFNewHireRequestModel)
                {
                    ViewBag.NewHireRequestRequestCode = id;
                    return PartialView("Report");
                }
                else
                {
                    ViewBag.NewHireRequestRequestCode = "?where [WF_NewHireRequest].NewHireRequestCode="+id.ToString();
                    return PartialView("ReportTwo");
                }
            }
            else
            {
                return View("Report");
            }
        }

        #endregion

        #region Json Result

        /// <summary>
        /// Each lookup endpoint is cached in the browser for 60 seconds, so newly added lookup rows
        /// can take up to a minute to appear in an open page.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCities()
        {
            List<CitiesModel> list = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage).GetCities();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetTicketTypes()
        {
            List<LookUpModel> list = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage).GetTicketTypes();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetClassTypes()
        {
            List<LookUpModel> list = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage).GetClassTypes();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetEmploymentStatus()
        {
            var list = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage).GetEmploymentStatus();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetAirTicketForEveryYear()
        {
            List<LookUpModel> list = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage).GetAirTicketForEveryYear();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetTicketReservationTypes()
        {
            List<LookUpModel> list = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage).GetTicketReservationTypes();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        #endregion

        /// <summary>
        /// Returns only the id and name of the current employee's over-load-budget track for new
        /// hires. A user with no employee code is looked up as employee 0.
        /// </summary>
        public JsonResult GetEmployeeTrackOverLoadBudget()
        {
            EmployeeTrackModel employeeTrackModel = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage).GetEmployeeTrackOverLoadBudget(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt);

            return Json(new { employeeTrackModel.TrackId, employeeTrackModel.TrackName }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Connection string, language and employee code are copied into the notification model
        /// before the thread starts, so the background work does not read the controller's
        /// per-request state. Template rendering and sending run on the thread, and their
        /// exceptions are logged with the data from GetSendEmailDataThread rather than returned to
        /// the user.
        /// </summary>
        private void SendFirebaseNotification(NewHireRequestModel newHire, FirebaseNotificationCommenModel firebaseNotification)
        {
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            var dataThread = GetSendEmailDataThread();

            new Thread(delegate (object t)
            {
                try
                {
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(newHire, firebaseNotification);
                    SendFirebaseNotification(firebaseNotification);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error in Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            { IsBackground = true}.Start();
        }

        /// <summary>
        /// Renders both the English and the Arabic bodies of the mobile template with the same
        /// fields used for email. It reads only values carried in the notification model, so it can
        /// run on the background thread.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(NewHireRequestModel newHire, FirebaseNotificationCommenModel firebaseNotification)
        {
            EmployeeRepository employeeBO = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            MobileNotificationTemplateRepository mobileNotificationTemplateBO = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);

            MobileNotificationTemplateModel mobileNotificationTemplate = mobileNotificationTemplateBO.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode,firebaseNotification.RequestType);
            var currentEmployee = employeeBO.GetEmployeeName(firebaseNotification.CurrentEmployeeCode.GetValueOrDefault());

            NewHireRequestFields templateFields = GetTemplateFields(firebaseNotification.SignatureLink, newHire, firebaseNotification.MailingList, currentEmployee);

            mobileNotificationTemplate.Body = mobileNotificationTemplate.Body.RazorParse(templateFields);
            mobileNotificationTemplate.Arabic_Body = mobileNotificationTemplate.Arabic_Body.RazorParse(templateFields);

            return mobileNotificationTemplate;
        }


        /// <summary>
        /// The receiver name depends on the number of recipients: several recipients get a
        /// collective wording ("All" in English), one recipient gets that person's names, and none
        /// gives empty strings. The signatory names come from the current employee and are empty
        /// when that employee is not found.
        /// </summary>
        private NewHireRequestFields GetTemplateFields(string signatureLink, NewHireRequestModel model, List<EmployeeModel> lstMailAddresses, EmployeeModel currentEmployee)
        {
            string userNameAr, userNameEn;
            if (lstMailAddresses.Count > 1)
            {
                userNameAr = "جميعاً";
                userNameEn = "All";
            }
            else if (lstMailAddresses.Count == 1)
            {
                userNameAr = lstMailAddresses[0].Arabic_Name;
                userNameEn = lstMailAddresses[0].English_Name;
            }
            else
            {
                userNameAr = String.Empty; userNameEn = String.Empty;
            }

            NewHireRequestFields templateFields = new NewHireRequestFields
            {
                EmployeeCode = model.EmployeeCode.ToString(),
                Name = model.Name,
                Arabic_Name = model.Arabic_Name,
                SignatoryName = currentEmployee != null ? currentEmployee.English_Name : "",
                SignatoryNameAr = currentEmployee != null ? currentEmployee.Arabic_Name : "",
                ReceiverUserNameAr = userNameAr,
                ReceiverUserNameEn = userNameEn,
                SignatureLink = signatureLink

            };
            return templateFields;
        }


        /// <summary>
        /// Contracts for the new-hire form, fetched through the repository with the optional
        /// project code.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetContracts(int? projectCode)
        {
            List<ContractModel> list = new BLL.Common.LookupRepository(ConnectionString, CurrentLanguage).GetNewHireContracts(projectCode);
            return Json(list, JsonRequestBehavior.AllowGet);
        }
    }
}
