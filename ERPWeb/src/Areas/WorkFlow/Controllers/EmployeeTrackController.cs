/*
 * Serves the screens that assign workflow tracks to employees, one per request type: a searchable
 * grid, a per-employee form, a per-section form, deletion, and JSON lookups that request forms use
 * to find an employee's track and organisational details. Actions guarded by CheckAuthorization
 * return the UnAuthorized view when the privilege is missing. Each action builds fresh
 * repositories from ConnectionString and CurrentLanguage for that call. Grid criteria submitted
 * from the search button are kept in TempData and read back by Index to refill the form. Saves and
 * deletes answer with Success and a localized Message, and when auditing is on they hand audit
 * records to background threads that call LogAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using ERPWeb.Areas.WFAcademic;
using ERPWeb.Controllers;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class EmployeeTrackController : BaseController
    {
        /// <summary>
        /// Academic API client, used only by the three async lookup actions near the end; the other
        /// actions call the BLL repositories directly.
        /// </summary>
        private readonly IApiWFAcademicService _apiWFAcademicService;

        /// <summary>
        /// Last grid search stored by EmployeeTrack_Read. The getter uses Peek, so reading it does
        /// not mark the TempData entry for removal and it stays available to later requests. When
        /// nothing is stored, the getter returns a new empty model rather than null.
        /// </summary>
        private global::Models.Personal.SerchEmpTrackModel SavedSearchCriteria
        {
            get
            {
                return (global::Models.Personal.SerchEmpTrackModel)(TempData.Peek("SavedSearchCriteria") ?? new global::Models.Personal.SerchEmpTrackModel());
            }
            set
            {
                TempData["SavedSearchCriteria"] = value;
            }
        }

        public EmployeeTrackController(IApiWFAcademicService apiWFAcademicService)
        {
            _apiWFAcademicService = apiWFAcademicService;
        }

        #region Views

        /// <summary>
        /// Shows the grid page and needs the ViewGrid privilege. The model is the stored search
        /// criteria, or an empty model when none exist.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.ViewGrid))
                return View(UnAuthorized);

            ViewBag.CurrentCountry = CurrentCountry;
            // Tells the view whether criteria were really restored, since SavedSearchCriteria
            // alone cannot tell a stored search from the empty default model.
            ViewBag.IsSavedSearchCriteriaExisting = TempData.Peek("SavedSearchCriteria") != null;
            return View(SavedSearchCriteria);
        }

        /// <summary>
        /// Grid data source. Kendo sends its paging, sorting and filtering state in request, and
        /// the search form fields bind into employeeSearch.
        /// </summary>
        public ActionResult EmployeeTrack_Read([Kendo.Mvc.UI.DataSourceRequest]Kendo.Mvc.UI.DataSourceRequest request, global::Models.Personal.SerchEmpTrackModel employeeSearch)
        {
            // The user-scope fields are always replaced from CurrentUser, whatever the request
            // sent, so the repository filters by the caller's own sections, employees and
            // location.
            employeeSearch.CurrentEmpSectionCode = CurrentUser.UserSections;
            employeeSearch.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            employeeSearch.CurrentEmpUserEmployees = CurrentUser.UserEmployees;
            employeeSearch.CurrentUserEmployeesFullOption = CurrentUser.UserEmployeesFullOption;
            employeeSearch.LocationCode = CurrentUser.LocationCode;

            // Only a submit flagged as coming from the search button replaces the stored criteria;
            // reads without the flag leave the last stored search unchanged.
            if (employeeSearch.IsFromSearchButton)
            {
                SavedSearchCriteria = employeeSearch;
            }

            BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            var employeeTracks = repository.GetAll(employeeSearch, CurrentCountry);

            // ToDataSourceResult applies the Kendo request's paging, sorting and filtering to the
            // list returned by GetAll.
            return Json(employeeTracks.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Ajax Methods

        /// <summary>
        /// Returns the tracks defined for one request type as JSON to GET callers.
        /// </summary>
        public JsonResult GetTrackByRequestType(int requestTypeId)
        {
            BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            var tracks = repository.GetLstTrackByRequestType(requestTypeId);

            return Json(tracks, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Combines the employee's track for the request type with fields from the employee record.
        /// Both results are dereferenced directly, so both lookups must return objects.
        /// </summary>
        public JsonResult GetEmployeeTrack(int employeeId, int requestTypeId)
        {
            BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            BLL.Personal.EmployeeRepository employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);

            var employeeInfo = employeeRepository.GetById(employeeId);

            var track = repository.GetEmployeeTrack(employeeId, requestTypeId);

            // A missing contract expiry date becomes DateTime.MinValue through GetValueOrDefault,
            // so the client receives 01-01-0001 rather than an empty value. The property names,
            // including the lower-case trackId, form the JSON that callers read.
            return Json(new { TrackName = track.TrackName, trackId = track.TrackId, PositionName = employeeInfo.PositionName, IsOverloadBudget = track.IsOverloadBudget, ExpDate = employeeInfo.ContractExpireDate.GetValueOrDefault().ToString("dd-MM-yyyy") }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same track lookup as GetEmployeeTrack, plus the cost center resolved from the employee
        /// id and without the expiry date.
        /// </summary>
        public JsonResult GetEmployeeTrackAndCostCenter(int employeeId, int requestTypeId)
        {
            BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            BLL.Personal.EmployeeRepository employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);

            var employeeInfo = employeeRepository.GetById(employeeId);

            var costCenter = employeeRepository.GetEmployeeCostCenter(employeeId);
            var track = repository.GetEmployeeTrack(employeeId, requestTypeId);

            return Json(new { 
                TrackName = track.TrackName, 
                trackId = track.TrackId, 
                PositionName = employeeInfo.PositionName,
                IsOverloadBudget = track.IsOverloadBudget, 
                CostCenter = costCenter }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Fuller variant that also returns the employee's hierarchy. The cost center name is
        /// looked up from the cost center code stored on the employee record, and the
        /// organisational names and codes are returned alongside the track.
        /// </summary>
        public JsonResult GetEmployeeTrackWithCostCenterAndLevel(int employeeId, int requestTypeId)
        {
            BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            BLL.Personal.EmployeeRepository employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);

            var employeeInfo = employeeRepository.GetById(employeeId);

            var costCenter = employeeRepository.GetEmployeeCostCenterName(employeeInfo.CostCenter);
            var track = repository.GetEmployeeTrack(employeeId, requestTypeId);

            // SectionName and SectionName1 both carry employeeInfo.SectionName.
            return Json(new
            {
                LocationName = employeeInfo.LocationName,
                TrackName = track.TrackName,
                trackId = track.TrackId,
                PositionName = employeeInfo.PositionName,
                IsOverloadBudget = track.IsOverloadBudget,
                CostCenter = costCenter,
                EmployeeLevel = employeeInfo.LevelName,
                DivisionName = employeeInfo.DivisionName,
                DepartmentName = employeeInfo.DepartmentName,
                SectionName = employeeInfo.SectionName,
                SectionName1 = employeeInfo.SectionName,
                LevelCode = employeeInfo.LevelCode,
                DivisionCode = employeeInfo.DivisionCode,
                DepartmentCode = employeeInfo.DepartmentCode,
                SectionCode = employeeInfo.SectionCode,
                PositionCode = employeeInfo.PositionCode,
                EmployeeCostCenter = employeeInfo.CostCenter,
                HiringDate = employeeInfo.HiringDate,
                HiringDateHijri = employeeInfo.HiringDateHijri
            }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Variant for monthly-effects requests, where the repository also takes the monthly effect
        /// type into account; a null monthlyEffectTypeCode is passed to it as is.
        /// </summary>
        public JsonResult GetEmpTrackAndCostCenterForMonthlyEffectsReq(int employeeId, int requestTypeId, int? monthlyEffectTypeCode)
        {
            BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            BLL.Personal.EmployeeRepository employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);

            var employeeInfo = employeeRepository.GetById(employeeId);
            var costCenter = employeeRepository.GetEmployeeCostCenter(employeeId);
            var track = repository.GetEmployeeTrackForMonthlyEffectsReq(employeeId, requestTypeId, monthlyEffectTypeCode);

            return Json(new
            {
                TrackName = track.TrackName,
                trackId = track.TrackId,
                PositionName = employeeInfo.PositionName,
                IsOverloadBudget = track.IsOverloadBudget,
                CostCenter = costCenter
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Finds a track by request type and monthly effect type, with no employee involved.
        /// isFound is true only when the returned track has a TrackId, which lets the client tell a
        /// configured track from an empty result object.
        /// </summary>
        public JsonResult GetMonthlyEffectsRequestTrackByType(int requestTypeId, int? monthlyEffectTypeCode)
        {
            BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            BLL.Personal.EmployeeRepository employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);

            var track = repository.GetMonthlyEffectsRequestTrackByType(requestTypeId, monthlyEffectTypeCode);
            bool isFound = false;
            if (track.TrackId.HasValue)
            {
                isFound = true;
            }
            return Json(new { TrackName = track.TrackName, trackId = track.TrackId, IsOverloadBudget = track.IsOverloadBudget, isFound = isFound }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Same pattern as GetMonthlyEffectsRequestTrackByType, keyed by the time permission code
        /// instead of the monthly effect type.
        /// </summary>
        public JsonResult GetPermissionRequestTrackByType(int requestTypeId, byte? timePermissionCode)
        {
            BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            BLL.Personal.EmployeeRepository employeeRepository = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);

            var track = repository.GetPermissionRequestTrackByType(requestTypeId, timePermissionCode);
            bool isFound = false;
            if (track.TrackId.HasValue)
            {
                isFound = true;
            }
            return Json(new { TrackName = track.TrackName, trackId = track.TrackId, IsOverloadBudget = track.IsOverloadBudget, isFound = isFound }, JsonRequestBehavior.AllowGet);
        }


        #endregion

        #region Actions

        /// <summary>
        /// Renders the per-employee assignment form. id is an employee id. With a value, the form
        /// is filled from that employee's stored tracks and the Update privilege is required.
        /// Without one, an empty form needs the Add privilege.
        /// </summary>
        public ActionResult Save(int? id)
        {
            WorkFlowPrivileges privilege = id.HasValue ? WorkFlowPrivileges.Update : WorkFlowPrivileges.Add;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            BLL.WorkFlow.RequestTypeRepository requestTypeRepository = new BLL.WorkFlow.RequestTypeRepository(ConnectionString, CurrentLanguage);
            // The form lists every active request type, not only those the employee already has,
            // so a request type with no stored row shows up with an empty track.
            var allRequestTypes = requestTypeRepository.GetAllActiveTypes();

            BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            List<EmployeeTrackModel> employeeTrackDetails = new List<EmployeeTrackModel>();
            EmployeeTrackModel masterEmployeeModel;

            if (id.HasValue)
            {
                var allDataForEmployee = repository.GetByEmployeeId(id.Value);
                // First needs at least one stored row for the employee; with none it throws and
                // the action fails.
                masterEmployeeModel = allDataForEmployee.First();

                // For each active request type, the stored TrackId is copied when the employee has
                // a row for it; otherwise FirstOrDefault over the nullable TrackId yields null.
                // Example: active types 1, 2 and 3 with stored rows for 1 and 3 give detail rows
                // with tracks for 1 and 3 and null for 2. A null RequestTypeId becomes 0.
                foreach (var item in allRequestTypes)
                {
                    employeeTrackDetails.Add(new EmployeeTrackModel
                    {
                        TrackId = allDataForEmployee.Where(p => p.RequestTypeId == item.RequestTypeId).Select(p => p.TrackId).FirstOrDefault(),
                        RequestTypeId = item.RequestTypeId ?? 0,
                        RequestTypeName = CurrentLanguage == Languages.Arabic ? item.RequestTypeName : item.RequestTypeNameEn
                    });
                }

                // The employee's hierarchy codes and localized name go to the view through
                // ViewBag, so the edit form can show where the employee sits.
                var employeeInfo = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage).GetHirarchyEmployeeInfo(masterEmployeeModel.EmployeeId ?? 0);

                ViewBag.SectionCode = employeeInfo.SectionCode;
                ViewBag.DepartmentCode = employeeInfo.DepartmentCode;
                ViewBag.DivisionCode = employeeInfo.DivisionCode;

                ViewBag.EmployeeName = CurrentLanguage == Languages.Arabic ? employeeInfo.Arabic_Name : employeeInfo.Name;
            }
            else
            {
                // Add mode starts with an empty master model and a null track for every active
                // request type.
                masterEmployeeModel = new EmployeeTrackModel();
                foreach (var item in allRequestTypes)
                {
                    employeeTrackDetails.Add(new EmployeeTrackModel
                    {
                        TrackId = null,
                        RequestTypeId = item.RequestTypeId ?? 0,
                        RequestTypeName = CurrentLanguage == Languages.Arabic ? item.RequestTypeName : item.RequestTypeNameEn
                    });
                }
            }

            ViewBag.employeeTrackDetails = employeeTrackDetails;
            BLL.WorkFlow.RequestTypeRepository rep = new BLL.WorkFlow.RequestTypeRepository(ConnectionString, CurrentLanguage);
            // The groups are handed to the view; RequestTypesDetails builds the same kind of
            // detail rows for a single group.
            ViewBag.RequestTypesGroups = rep.GetRequestTypesGroups();
            // Ajax callers receive a partial view; other requests get the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(masterEmployeeModel);
            }

            return View(masterEmployeeModel);
        }

        /// <summary>
        /// Saves one employee's tracks, one posted row per request type. isAdd picks both the
        /// privilege and the write mode. employeeCode is the employee each row is saved for,
        /// whatever EmployeeId the posted rows carry.
        /// </summary>
        [HttpPost]
        public ActionResult Save(List<EmployeeTrackModel> employeeTracks, bool isAdd, int employeeCode)
        {
            WorkFlowPrivileges privilege = isAdd ? WorkFlowPrivileges.Add : WorkFlowPrivileges.Update;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, Message = GetModelError() });
            }

            BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);

            List<int?> updatedEmployees = new List<int?> {
                employeeCode
            };

            // In add mode the save is refused when the repository reports that the employee is
            // already assigned to a track. Edits skip this check.
            if (isAdd && repository.AreSectionEmployeesAssignedToTrack(updatedEmployees))
            {
                return Json(new { Success = false, Message = EmployeeTrackRes.EmployeeHasTrack });
            }
            // A TrackId of -1 marks a row with no track chosen, and nothing is saved when every
            // row has it. An empty list also ends here, because All is true when there are no
            // elements.
            if (employeeTracks.All(c => c.TrackId == -1))
            {
                return Json(new { Success = false, Message = EmployeeTrackRes.EnterTrack });
            }
            try
            {
                List<bool> results = new List<bool>();

                // Each posted row is rebuilt as a new model carrying only the employee, the
                // request type and the track; -1 is stored as a null track.
                foreach (var employeeTrack in employeeTracks)
                {
                    EmployeeTrackModel employeeModel = new EmployeeTrackModel
                    {
                        EmployeeId = employeeCode,
                        RequestTypeId = employeeTrack.RequestTypeId,
                        TrackId = employeeTrack.TrackId == -1 ? null : employeeTrack.TrackId
                    };

                    EmployeeTrackModel oldEntity = null;
                    if (isAdd)
                    {
                        repository.Add(employeeModel);
                    }
                    else
                    {
                        // In edit mode each request type is upserted: added when the employee has
                        // no row for it, edited otherwise. The existing row is kept as oldEntity
                        // for the audit entry, so it has to be read before the write.
                        oldEntity = repository.GetTrackByEmployeeAndRequest(employeeCode, employeeTrack.RequestTypeId);
                        if (oldEntity == null)
                            repository.Add(employeeModel);
                        else
                            repository.Edit(employeeModel);
                    }

                    // OperationResult is checked right after each write; a value above zero counts
                    // that row as saved.
                    if (repository.OperationResult > 0)
                    {
                        results.Add(true);

                        // Audit entries are queued only for saved rows. In add mode oldEntity
                        // stays null, so the entry is recorded as an insert.
                        if (AppSettings.AuditingDataEnabled)
                        {
                            LogDataSave(employeeCode,
                                employeeTrack.RequestTypeId,
                                oldEntity);
                        }
                    }
                    else
                        results.Add(false);
                }

                bool success;
                string message;
                // If every row saved, the message is SaveSuccess. If some saved, Success is still
                // true but the message is SaveSuccessWithErrorinSomeRows. If none saved, the
                // result is a failure. Example: four rows with three writes above zero return
                // Success true and the partial message.
                if (results.All(p => p))
                {
                    success = true;
                    message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                }
                else if (results.Any(p => p))
                {
                    success = true;
                    message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccessWithErrorinSomeRows;
                }
                else
                {
                    success = false;
                    message = global::Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }

                return Json(new { Success = success, Message = message });
            }
            catch (Exception ex)
            {
                // An exception during the writes is logged with its full text, and the client gets
                // the general error returned below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Employee Tracks Error", false);
            }
            return Json(new { Success = false, Message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// Queues an audit record for one employee and request type after a save. The request, the
        /// user code and both connection strings are copied into locals on the request thread, so
        /// the worker uses those captured values instead of reading controller state later.
        /// </summary>
        private void LogDataSave(int employeeCode, int requestTypeId, EmployeeTrackModel oldEntity)
        {
            HttpRequestBase request = this.HttpContext.Request;

            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            Thread workerThread = new Thread(t =>
            {
                // The saved row is read again from the database on the worker thread, so the audit
                // records what was stored rather than the posted model.
                var newEntityClone = new BLL.WorkFlow.EmployeeTrackRepository(connectionString, CurrentLanguage).GetTrackByEmployeeAndRequest(employeeCode, requestTypeId);

                // oldEntity decides the audit kind: null means an insert, otherwise an update,
                // with matching English and Arabic remarks.
                LoggingModel saveEntity = new LoggingModel()
                {
                    NewEntity = newEntityClone,
                    OldEntity = oldEntity,
                    Remarks = oldEntity == null ? string.Format("Inserting new Track for Employee {0}", employeeCode) : string.Format("Updating Track for Employee {0}", employeeCode),
                    RemarksAr = oldEntity == null ? string.Format("إضافة مسار جديد للموظف {0}", employeeCode) : string.Format("تعديل مسار للموظف {0}", employeeCode),
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                };

                base.LogAsync(request, userCode, SystemMenus.EmployeeTracking, new List<LoggingModel> { saveEntity }, connectionString, loggingConnectionString);
            });

            // A background thread does not keep the process running, and the response is returned
            // without waiting for the audit to finish.
            workerThread.IsBackground = true;
            workerThread.Start();
        }

        /// <summary>
        /// Deletes one employee track record by its record id and reports the outcome as JSON.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.Delete))
                return View(UnAuthorized);

            try
            {
                BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);

                #region Audit Data

                EmployeeTrackModel oldEntity = null;
                // The record is read before deletion only when auditing is on, since its only use
                // is as the old state in the audit entries.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetById(id);
                }

                #endregion

                EmployeeTrackModel updatedRecordClone = null;
                List<EmployeeTrackModel> deletedRecordsClone = new List<EmployeeTrackModel>();
                // Delete fills updatedRecordClone with a record it changed, if any, and
                // deletedRecordsClone with the records it removed; both feed the audit log.
                repository.Delete(id, ref updatedRecordClone, ref deletedRecordsClone);

                bool success;
                string message;

                if (repository.OperationResult > 0)
                {
                    success = true;
                    message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = global::Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }

                // Audit entries are queued only for a delete whose OperationResult was above zero.
                if (success && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(
                        oldEntity,
                        updatedRecordClone,
                        deletedRecordsClone);
                }

                return Json(new { Success = success, Message = message });
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Employee Track Error", false);
            }
            return Json(new { Success = false, Message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds the audit batch for a delete on a background thread: one Update entry when the
        /// repository changed a record, then one Delete entry per removed record, all sent to
        /// LogAsync in a single call. oldEntity must not be null, because the remarks read its
        /// EmployeeId. Example: one updated record and two deleted ones give three entries, the
        /// first of type Update.
        /// </summary>
        private void LogDataDelete(EmployeeTrackModel oldEntity, EmployeeTrackModel updatedRecord, List<EmployeeTrackModel> deletedRecords)
        {
            var request = this.HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            Thread workerThread = new Thread(t =>
            {
                var remarksEn = string.Format("Removing Track for Employee {0}", oldEntity.EmployeeId);
                var remarksAr = string.Format("حذف مسار للموظف {0}", oldEntity.EmployeeId);

                List<LoggingModel> saveEntities = new List<LoggingModel>();
                if (updatedRecord != null)
                {
                    saveEntities.Add(new LoggingModel()
                    {
                        NewEntity = updatedRecord,
                        OldEntity = oldEntity,
                        Remarks = remarksEn,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update
                    });
                }
                foreach (var item in deletedRecords)
                {
                    saveEntities.Add(new LoggingModel()
                    {
                        NewEntity = null,
                        OldEntity = item,
                        Remarks = remarksEn,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Delete
                    });
                }

                base.LogAsync(request, userCode, SystemMenus.EmployeeTracking, saveEntities, connectionString, loggingConnectionString);
            });

            workerThread.IsBackground = true;
            workerThread.Start();
        }

        /// <summary>
        /// Reports whether the repository finds employees already assigned to tracks for the given
        /// request types. The search covers the chosen division, department and section, limited to
        /// the current user's sections and employees.
        /// </summary>
        [HttpPost]
        public ActionResult CheckEmployeesHaveTrack(string divisionCode, string departmentCode, string sectionCode, List<int> requestTypes)
        {
            global::Models.Personal.EmployeeSearch employeeSearch = new global::Models.Personal.EmployeeSearch(true)
            {
                SrchDivisionCode = divisionCode,
                SrchDepartmentCode = departmentCode,
                SrchSectionCode = sectionCode,
                SectionCode = CurrentUser.UserSections,
                UserEmployees = CurrentUser.UserEmployees
            };

            BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            bool result = repository.AreThereEmployeesAssignedToTracks(employeeSearch, requestTypes);

            return Json(new { Result = result });
        }

        /// <summary>
        /// Renders the form that assigns tracks to a whole organisational unit. It needs the
        /// SaveBySection privilege and loads the request type groups for the view.
        /// </summary>
        public ActionResult SaveBySection()
        {
            WorkFlowPrivileges privilege = WorkFlowPrivileges.SaveBySection;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            BLL.WorkFlow.RequestTypeRepository rep = new BLL.WorkFlow.RequestTypeRepository(ConnectionString, CurrentLanguage);
            ViewBag.RequestTypesGroups = rep.GetRequestTypesGroups();
            if (Request.IsAjaxRequest())
            {
                return PartialView();
            }

            return View();
        }

        /// <summary>
        /// Applies the posted tracks to each employee matched by the division, department and
        /// section filters. statusId picks the write mode. 0 adds a row for each employee without
        /// checking for existing ones. 1 adds or overwrites. 2 adds or fills in only where no track
        /// is set.
        /// </summary>
        [HttpPost]
        public ActionResult SaveBySection(List<EmployeeTrackModel> employeeTracks, int statusId, string divisionCode, string departmentCode, string sectionCode)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.SaveBySection))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, Message = GetModelError() });
            }

            try
            {
                if (employeeTracks.All(c => c.TrackId == -1))
                {
                    return Json(new { Success = false, Message = EmployeeTrackRes.EnterTrack });
                }

                // The repository is disposed when the block ends, including on the early return
                // for an empty unit.
                using (BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage))
                {
                    // The hierarchy filters are combined with the user's own sections, employees
                    // and location, so only employees in the user's scope are matched.
                    global::Models.Personal.EmployeeSearch employeeSearch = new global::Models.Personal.EmployeeSearch(true)
                    {
                        SrchDivisionCode = divisionCode,
                        SrchDepartmentCode = departmentCode,
                        SrchSectionCode = sectionCode,
                        SectionCode = CurrentUser.UserSections,
                        UserEmployees = CurrentUser.UserEmployees,
                        LocationCode = CurrentUser.LocationCode
                    };

                    var employees = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployeesByHierarchy(employeeSearch);
                    if (employees.Count == 0)
                    {
                        return Json(new { Success = false, Message = EmployeeTrackRes.NoEmployeesInSection });
                    }

                    List<bool> results = new List<bool>();

                    // Every employee is paired with every posted row, so results holds one entry
                    // per pair. Example: 12 employees and 5 rows give 60 entries.
                    foreach (var employee in employees)
                    {
                        foreach (var employeeTrack in employeeTracks)
                        {
                            EmployeeTrackModel employeeModel = new EmployeeTrackModel
                            {
                                EmployeeId = employee.EmployeeCode,
                                RequestTypeId = employeeTrack.RequestTypeId,
                                TrackId = employeeTrack.TrackId == -1 ? null : employeeTrack.TrackId
                            };

                            // saved starts true, so any statusId other than 0, 1 or 2 records the
                            // row as a success without writing anything.
                            bool saved = true;
                            EmployeeTrackModel oldEntity = null;
                            if (statusId == 0)
                            {
                                repository.Add(employeeModel);
                                saved = repository.OperationResult > 0;
                            }
                            else if (statusId == 1)
                            {
                                oldEntity = repository.GetTrackByEmployeeAndRequest(employee.EmployeeCode, employeeTrack.RequestTypeId);
                                if (oldEntity == null)
                                {
                                    repository.Add(employeeModel);
                                    saved = repository.OperationResult > 0;
                                }
                                else
                                {
                                    repository.Edit(employeeModel);
                                    saved = repository.OperationResult > 0;
                                }
                            }
                            else if (statusId == 2)
                            {
                                // Mode 2 keeps existing tracks. It adds a missing row or edits a
                                // row whose TrackId is null, and leaves rows that already have a
                                // track untouched; those rows still count as saved.
                                oldEntity = repository.GetTrackByEmployeeAndRequest(employee.EmployeeCode, employeeTrack.RequestTypeId);
                                if (oldEntity == null)
                                {
                                    repository.Add(employeeModel);
                                    saved = repository.OperationResult > 0;
                                }
                                else if (!oldEntity.TrackId.HasValue)
                                {
                                    repository.Edit(employeeModel);
                                    saved = repository.OperationResult > 0;
                                }
                            }

                            // Audit entries go through the same LogDataSave as single saves;
                            // oldEntity is null in mode 0 and for rows found missing, which
                            // records an insert.
                            if (saved)
                            {
                                results.Add(true);

                                if (AppSettings.AuditingDataEnabled)
                                {
                                    LogDataSave(employee.EmployeeCode,
                                        employeeTrack.RequestTypeId,
                                        oldEntity);
                                }
                            }
                            else
                                results.Add(false);
                        }
                    }

                    bool success;
                    string message;
                    // Same aggregation as the single-employee save, applied to the results of all
                    // employee and row pairs.
                    if (results.All(p => p))
                    {
                        success = true;
                        message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                    }
                    else if (results.Any(p => p))
                    {
                        success = true;
                        message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccessWithErrorinSomeRows;
                    }
                    else
                    {
                        success = false;
                        message = global::Models.Base.Resources.ValidationMessageRes.SaveFailed;
                    }

                    return Json(new { Success = success, Message = message });
                }
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Tracks By Section Error", false);
            }
            return Json(new { Success = false, Message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns academic track types for an employee and request type from the academic API. An
        /// employeeId of 0 returns an empty list without calling the service.
        /// </summary>
        public async Task<JsonResult> GetAcademicTrackType(int employeeId, int requestTypeId)
        {
            if (employeeId == 0)
            {
                return Json(new List<global::Models.WorkFlow.AcademicDto.AcademicTrackTypeModel>(), JsonRequestBehavior.AllowGet);
            }

            WebApiResponse<List<global::Models.WorkFlow.AcademicDto.AcademicTrackTypeModel>> result = await _apiWFAcademicService.GetAcademicTrackType(employeeId, requestTypeId);
            // Only the Response payload of the WebApiResponse is sent to the client.
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Passes the employee, the request type and the request date to the academic API and
        /// returns its list of sub-contract groups.
        /// </summary>
        public async Task<JsonResult> GetSubContractGroupForEmployee(int employeeId, int requestTypeId, DateTime requestDate)
        {
            WebApiResponse<List<SubContractGroupModel>> result = await _apiWFAcademicService.GetSubContractGroupForEmployee(employeeId, requestTypeId, requestDate);
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Assignments are looked up per sub-contract group; without a group code, an empty list is
        /// returned and the service is not called.
        /// </summary>
        public async Task<JsonResult> GetAssignmentForEmployee(int employeeId, int? subContractGroupCode)
        {
            if (!subContractGroupCode.HasValue)
            {
                return Json(new List<AssignmentModel>(), JsonRequestBehavior.AllowGet);
            }

            WebApiResponse<List<AssignmentModel>> result = await _apiWFAcademicService.GetAssignmentForEmployee(employeeId, subContractGroupCode.Value);
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the request type rows of one group as the _RequestTypes partial. Rows are filled
        /// with the employee's stored tracks when id is given and with null tracks otherwise.
        /// </summary>
        public ActionResult RequestTypesDetails(int? id, int requestTypeGroupCode)
        {
            BLL.WorkFlow.RequestTypeRepository requestTypeRepository = new BLL.WorkFlow.RequestTypeRepository(ConnectionString, CurrentLanguage);
            var allRequestTypes = requestTypeRepository.GetAllActiveTypesByGroups(requestTypeGroupCode);

            BLL.WorkFlow.EmployeeTrackRepository repository = new BLL.WorkFlow.EmployeeTrackRepository(ConnectionString, CurrentLanguage);
            List<EmployeeTrackModel> employeeTrackDetails = new List<EmployeeTrackModel>();

            if (id.HasValue)
            {
                var allDataForEmployee = repository.GetByEmployeeId(id.Value);
                allDataForEmployee.First();

                foreach (var item in allRequestTypes)
                {
                    // Matching works as in Save: the stored TrackId for the request type, or null
                    // when the employee has no row for it.
                    employeeTrackDetails.Add(new EmployeeTrackModel
                    {
                        TrackId = allDataForEmployee.Where(p => p.RequestTypeId == item.RequestTypeId).Select(p => p.TrackId).FirstOrDefault(),
                        RequestTypeId = item.RequestTypeId ?? 0,
                        RequestTypeName = CurrentLanguage == Languages.Arabic ? item.RequestTypeName : item.RequestTypeNameEn
                    });
                }
            }
            else
            {
                foreach (var item in allRequestTypes)
                {
                    employeeTrackDetails.Add(new EmployeeTrackModel
                    {
                        TrackId = null,
                        RequestTypeId = item.RequestTypeId ?? 0,
                        RequestTypeName = CurrentLanguage == Languages.Arabic ? item.RequestTypeName : item.RequestTypeNameEn
                    });
                }
            }

            ViewBag.employeeTrackDetails = employeeTrackDetails;
            return PartialView("_RequestTypes");
        }

        /// <summary>
        /// Section variant with no employee: every active request type of the group starts with a
        /// null track, rendered through _RequestTypesForSections.
        /// </summary>
        public ActionResult RequestTypesForSectionsDetails(int requestTypeGroupCode)
        {
            BLL.WorkFlow.RequestTypeRepository requestTypeRepository = new BLL.WorkFlow.RequestTypeRepository(ConnectionString, CurrentLanguage);
            var allRequestTypes = requestTypeRepository.GetAllActiveTypesByGroups(requestTypeGroupCode);

            List<EmployeeTrackModel> employeeTrackDetails = new List<EmployeeTrackModel>();
            foreach (var item in allRequestTypes)
            {
                employeeTrackDetails.Add(new EmployeeTrackModel
                {
                    TrackId = null,
                    RequestTypeId = item.RequestTypeId ?? 0,
                    RequestTypeName = CurrentLanguage == Languages.Arabic ? item.RequestTypeName : item.RequestTypeNameEn
                });
            }

            ViewBag.employeeTrackDetails = employeeTrackDetails;
            return PartialView("_RequestTypesForSections");
        }

        #endregion
    }
}
