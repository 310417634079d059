/*
 * Backs a web screen where each employee gets an approval track per request kind and, within some
 * kinds, per sub-type code. The GET `Save` loads every lookup list and pairs each entry with the
 * employee's stored track id. The POST `Save` writes rows for one employee or for every employee
 * in the posted sections. `Delete` and the read actions change or query single rows. When auditing
 * is on, saves and deletes send before/after snapshots to `LogAsync` on background threads.
 */
#region using ...
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web.Mvc;
using Kendo.Mvc.UI;

using DALTATOArchitectureBase.Paging;

using BLL.Base;
using BLL.WorkFlow;
using Models.WorkFlow;
using Models.Personal;
using Models.Base;

using ERPWeb.Helper;
using Models.WorkFlow.Resources;
using BLL.Personal;

using System.Linq;
using Models.Base.Resources;
#endregion
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// MVC controller for the employee track screen; every action builds its own
    /// `OtherEmployeeTrackRepository` from the current connection string and language, so no
    /// repository state is shared between requests.
    /// </summary>
    public class OtherEmployeeTrackController : ERPWeb.Controllers.BaseController
    {
        #region Common
        [Audit]
        public ActionResult Index()
        {
            // Viewing the screen requires the `ViewOtherEmployeeTrack` privilege; without it the
            // `UnAuthorized` view is returned instead.
            if (!CheckAuthorization((int)WorkFlowPrivileges.ViewOtherEmployeeTrack))
                return View(UnAuthorized);
            return View();
        }
        #endregion

        #region Implemented Methods
        /// <summary>
        /// Grid data source: turns the Kendo grid request into a paging request, asks the
        /// repository for one page of rows and converts the result back into the shape the grid
        /// expects.
        /// </summary>
        public ActionResult EmployeeTrack_Read([DataSourceRequest]DataSourceRequest request, SerchEmpTrackModel employeeSearch)
        {
            if (employeeSearch == null)
                employeeSearch = new SerchEmpTrackModel();
            // These three fields are always overwritten from the signed-in user after any client
            // binding, so the repository filters by the server's view of the user's sections and
            // employees rather than by posted values.
            employeeSearch.CurrentEmpSectionCode = CurrentUser.UserSections;
            employeeSearch.CurrentEmployeeCode = CurrentUser.EmployeeCode;
            employeeSearch.CurrentEmpUserEmployees = CurrentUser.UserEmployees;
            PagingResult<OtherEmployeeTrackModel> records = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage).GetAll(employeeSearch, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(records), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Builds the add/edit form. Seven lists are built, one row per lookup entry, each holding
        /// that entry's code, its display name in the current language and the track id chosen for
        /// it. In edit mode the track id is looked up among the employee's stored rows; in add mode
        /// it is left null.
        /// </summary>
        public ActionResult Save(int? id)
        {
            // A present id means edit and needs the edit privilege; with no id the add privilege
            // is checked.
            WorkFlowPrivileges privileges = id.HasValue ? WorkFlowPrivileges.EditOtherEmployeeTrack : WorkFlowPrivileges.AddOtherEmployeeTrack;
            if (!CheckAuthorization((int)privileges))
                return View(UnAuthorized);
            var lookup = new LookupRepository(ConnectionString, CurrentLanguage);
            // These lookups decide which rows the form shows. Several pass `haveDifferentTrack:
            // true`, and the monthly effect list is later split by its `RelatedRequestId`.
            List<Models.WorkFlow.VacationTypeModel> vacationLst = lookup.GetVacationTypesNotMultiSelect();
            List<LookUpModel> generalRequestLst = new GeneralRequestTypeRepository(ConnectionString, CurrentLanguage).GetRequestTypeTrack();
            List<LookUpModel> residenceLst = new ResidenceTypeRepository(ConnectionString, CurrentLanguage).GetResidenceTypesThatHaveDifferentTrack(haveDifferentTrack: true);
            List<LookUpModel> financialTypeLst = new FinancialPaymentTypeRepository(ConnectionString, CurrentLanguage).GetFinancialPaymentTypeThatHaveDifferentTrack(haveDifferentTrack: true);
            List<TimePermissionsTypeModel> permissionLst = lookup.GetPermissionTypes(haveDifferentTrack: true);
            List<MonthlyEffectTypeModel> monthlyEffectsLst = new MonthlyEffectTypeRepository(ConnectionString, CurrentLanguage).GetMonthlyEffectType(true);
            OtherEmployeeTrackRepository repo = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage);
            List<OtherEmployeeTrackModel> vacationTrackList = new List<OtherEmployeeTrackModel>();
            List<OtherEmployeeTrackModel> generalRequestTrackLst = new List<OtherEmployeeTrackModel>();
            List<OtherEmployeeTrackModel> residenceTrackLst = new List<OtherEmployeeTrackModel>();
            List<OtherEmployeeTrackModel> financialPaymentTrackLst = new List<OtherEmployeeTrackModel>();
            List<OtherEmployeeTrackModel> permissionTrackLst = new List<OtherEmployeeTrackModel>();
            List<OtherEmployeeTrackModel> monthlyEffectTrackLst = new List<OtherEmployeeTrackModel>();
            List<OtherEmployeeTrackModel> timeSheetTrackLst = new List<OtherEmployeeTrackModel>();
            OtherEmployeeTrackModel employeeObj;
            if (id.HasValue)
            {
                // The id is used as an employee id here: all of that employee's stored track rows
                // are loaded once and searched in memory by the loops below.
                var otherEmpTrackLst = repo.GetByEmployeeId(id.Value);
                // `First` needs at least one stored row for the employee; that row supplies the
                // `EmployeeId` used for the section code and name further down.
                employeeObj = otherEmpTrackLst.First();
                // Each vacation type is matched to a stored row by its code together with request
                // type 11. `FirstOrDefault` on the nullable `TrackId` gives null when no row
                // matches, so a type with no stored track shows as unassigned.
                foreach (var vacation in vacationLst)//Build Vacation Tracks
                    vacationTrackList.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = otherEmpTrackLst.Where(p => p.OtherCode == vacation.VacationCode
                                                        && p.RequestTypeId == 11)
                                                    .Select(p => p.TrackId).FirstOrDefault(),
                        OtherCode = vacation.VacationCode,
                        VacationName = CurrentLanguage == Languages.Arabic ? vacation.Arabic_Name : vacation.Name
                    });
                foreach (var request in generalRequestLst)//Build General Requests Track
                    generalRequestTrackLst.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = otherEmpTrackLst.Where(p => p.OtherCode == request.LookUpCode
                                                        && p.RequestTypeId == 19)
                                                    .Select(p => p.TrackId).FirstOrDefault(),
                        OtherCode = request.LookUpCode,
                        GeneralRequestName = CurrentLanguage == Languages.Arabic ? request.Arabic_Name : request.Name
                    });
                // Residence and financial payment names are placed in `GeneralRequestName`, the
                // same property the general request rows use, so the view reads names for all
                // three lists from that field.
                foreach (var residence in residenceLst)//Build Residence Track
                    residenceTrackLst.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = otherEmpTrackLst.Where(p => p.OtherCode == residence.LookUpCode
                                                        && p.RequestTypeId == 29)
                                                    .Select(p => p.TrackId).FirstOrDefault(),
                        OtherCode = residence.LookUpCode,
                        GeneralRequestName = CurrentLanguage == Languages.Arabic ? residence.Arabic_Name : residence.Name
                    });
                foreach (var financeType in financialTypeLst)//Build Financial Types Track 
                    financialPaymentTrackLst.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = otherEmpTrackLst.Where(p => p.OtherCode == financeType.LookUpCode
                                                        && p.RequestTypeId == 30)
                                                    .Select(p => p.TrackId).FirstOrDefault(),
                        OtherCode = financeType.LookUpCode,
                        GeneralRequestName = CurrentLanguage == Languages.Arabic ? financeType.Arabic_Name : financeType.Name
                    });
                foreach (var permission in permissionLst)//Build Permissions Track
                    permissionTrackLst.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = otherEmpTrackLst.Where(p => p.OtherCode == permission.TimePermissionCode
                                                        && p.RequestTypeId == 2)
                                                    .Select(p => p.TrackId).FirstOrDefault(),
                        OtherCode = permission.TimePermissionCode,
                        PermissionName = CurrentLanguage == Languages.Arabic ? permission.Arabic_Name : permission.Name
                    });
                // The monthly effect lookup is split in two. Entries with `RelatedRequestId` 3 are
                // paired with stored rows of request type 27; the loop after this one takes
                // `RelatedRequestId` 2 and request type 55.
                foreach (var monthly in monthlyEffectsLst.Where(p => p.RelatedRequestId == 3).ToList())//Build Overtime Tracks
                    monthlyEffectTrackLst.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = otherEmpTrackLst.Where(p => p.OtherCode == monthly.MonthlyEffectTypeCode
                                                        && p.RequestTypeId == 27)
                                                    .Select(p => p.TrackId).FirstOrDefault(),
                        OtherCode = monthly.MonthlyEffectTypeCode,
                        MonthlyEffectTypeName = CurrentLanguage == Languages.Arabic ? monthly.Arabic_Name : monthly.Name
                    });
                foreach (var monthly in monthlyEffectsLst.Where(p => p.RelatedRequestId == 2).ToList())//Build Deductions Tracks
                    timeSheetTrackLst.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = otherEmpTrackLst.Where(p => p.OtherCode == monthly.MonthlyEffectTypeCode
                                                        && p.RequestTypeId == 55)
                                                    .Select(p => p.TrackId).FirstOrDefault(),
                        OtherCode = monthly.MonthlyEffectTypeCode,
                        MonthlyEffectTypeName = CurrentLanguage == Languages.Arabic ? monthly.Arabic_Name : monthly.Name
                    }); 
                //Building Employee Tracks from Employee Track map
                var employeeSectionTrck = otherEmpTrackLst.Where(p => p.RequestTypeId == 5)
                                                .Select(p => p.TrackId).FirstOrDefault();
                // These four request types are matched by type alone, with no sub-type code, so
                // each yields at most one track id for the employee.
                var promotionTrck = otherEmpTrackLst.Where(p => p.RequestTypeId == 10)
                                                .Select(p => p.TrackId).FirstOrDefault();
                var overtimeTrack = otherEmpTrackLst.Where(p => p.RequestTypeId == 3)
                                                .Select(p => p.TrackId).FirstOrDefault();
                var finalovertimeTrack = otherEmpTrackLst.Where(p => p.RequestTypeId == 20)
                                                .Select(p => p.TrackId).FirstOrDefault();

                var employeeRepo = new BLL.Personal.EmployeeRepository(ConnectionString, CurrentLanguage);
                // `GetValueOrDefault` passes 0 when the loaded row has no `EmployeeId`.
                ViewBag.SectionCode = employeeRepo.GetEmployeeSectionCode(employeeObj.EmployeeId.GetValueOrDefault());
                int? OverloadNewHire = employeeSectionTrck;
                // Each single-track value goes to the view as a string, with an empty string
                // meaning no track. For example, a stored track id of 7 becomes "7" and a missing
                // one becomes "".
                ViewBag.OverloadNewHire = (OverloadNewHire == null ? "" : OverloadNewHire.ToString());
                int? OverloadPromotion = promotionTrck;
                ViewBag.OverloadPromotion = (OverloadPromotion == null ? "" : OverloadPromotion.ToString());
                int? overTimeHoursTrack = overtimeTrack;
                ViewBag.OverTimeHoursTrack = (overTimeHoursTrack == null ? "" : overTimeHoursTrack.ToString());
                int? finalOverTimeHoursTrack = finalovertimeTrack;
                ViewBag.FinalOverTimeHoursTrack = (finalOverTimeHoursTrack == null ? "" : finalOverTimeHoursTrack.ToString());

                // Loads the employee's hierarchy record only to show the name in the current
                // language.
                EmployeeModel employee = employeeRepo.GetHirarchyEmployeeInfo(employeeObj.EmployeeId.GetValueOrDefault());
                ViewBag.EmployeeName = CurrentLanguage == Languages.Arabic ? employee.Arabic_Name : employee.Name;
            }
            else
            {
                // Add mode: a blank model and the same lists with every `TrackId` null, so the
                // form opens with nothing assigned.
                employeeObj = new OtherEmployeeTrackModel();
                foreach (var vacation in vacationLst)//Build Vacation Tracks
                    vacationTrackList.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = null,
                        OtherCode = vacation.VacationCode,
                        VacationName = CurrentLanguage == Languages.Arabic ? vacation.Arabic_Name : vacation.Name
                    });
                foreach (var request in generalRequestLst)//Build General Requests Track
                    generalRequestTrackLst.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = null,
                        OtherCode = request.LookUpCode,
                        GeneralRequestName = CurrentLanguage == Languages.Arabic ? request.Arabic_Name : request.Name
                    });
                foreach (var residence in residenceLst)//Build Residence Track
                    residenceTrackLst.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = null,
                        OtherCode = residence.LookUpCode,
                        GeneralRequestName = CurrentLanguage == Languages.Arabic ? residence.Arabic_Name : residence.Name
                    });
                foreach (var finance in financialTypeLst)//Build Financial Types Track 
                    financialPaymentTrackLst.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = null,
                        OtherCode = finance.LookUpCode,
                        GeneralRequestName = CurrentLanguage == Languages.Arabic ? finance.Arabic_Name : finance.Name
                    });
                foreach (var permission in permissionLst)//Build Permissions Track
                    permissionTrackLst.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = null,
                        OtherCode = permission.TimePermissionCode,
                        PermissionName = CurrentLanguage == Languages.Arabic ? permission.Arabic_Name : permission.Name
                    });
                foreach (var monthly in monthlyEffectsLst.Where(p => p.RelatedRequestId == 3).ToList())//Build Overtime Tracks
                    monthlyEffectTrackLst.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = null,
                        OtherCode = monthly.MonthlyEffectTypeCode,
                        MonthlyEffectTypeName = CurrentLanguage == Languages.Arabic ? monthly.Arabic_Name : monthly.Name
                    });
                foreach (var monthly in monthlyEffectsLst.Where(p => p.RelatedRequestId == 2).ToList())//Build Deductions Tracks
                    timeSheetTrackLst.Add(new OtherEmployeeTrackModel()
                    {
                        TrackId = null,
                        OtherCode = monthly.MonthlyEffectTypeCode,
                        MonthlyEffectTypeName = CurrentLanguage == Languages.Arabic ? monthly.Arabic_Name : monthly.Name
                    });

                // The single-track fields are set to empty strings, the same value edit mode uses
                // for "no track".
                ViewBag.OverloadNewHire = "";
                ViewBag.OverloadPromotion = "";
                ViewBag.OverTimeHoursTrack = "";
                ViewBag.FinalOverTimeHoursTrack = "";
            }

            //Construct Views
            ViewBag.employeeTrackDetails = vacationTrackList;
            // All seven lists travel through `ViewBag` under fixed keys that the view reads by
            // name.
            ViewBag.generalRequestTrackList = generalRequestTrackLst;
            ViewBag.residenceTrackList = residenceTrackLst;
            ViewBag.financialPaymentTrackList = financialPaymentTrackLst;
            ViewBag.permissionEmployeeTrackDetails = permissionTrackLst;
            ViewBag.MonthlyEffectTrackDetails = monthlyEffectTrackLst;
            ViewBag.TimeSheetTrackDetails = timeSheetTrackLst;
            // Ajax callers get only the partial view, for example to load the form into a popup;
            // normal navigation gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(employeeObj);
            return View(employeeObj);
        }
        /// <summary>
        /// Saves the posted track rows. A `TrackId` of -1 marks "no track chosen" and is stored as
        /// null. Every row's outcome is recorded as true or false, and the combined result picks
        /// full success, partial success or failure for the JSON reply.
        /// </summary>
        [HttpPost]

        public ActionResult Save(List<OtherEmployeeTrackModel> employeeTrack, int statusId,
            bool isAdd, string sectionCodes, int? employeeId)
        {
            // This action checks the `SaveEmployeeTrack` privilege rather than the add or edit
            // privileges used by the GET form.
            if (!CheckAuthorization((int)WorkFlowPrivileges.SaveEmployeeTrack))
                return View(UnAuthorized);

            // Model binding errors are returned as JSON before any database work.
            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });            

            // Any exception below is logged and then falls through to the general error reply at
            // the end of the method.
            try
            {
                //when to set all track selected as none is selected => for edit or add employee details scenario
                if (employeeTrack.All(c => c.TrackId == -1))
                    return Json(new { success = false, message = EmployeeTrackRes.EnterTrack });

                // One entry per attempted row. For example, 3 employees × 4 posted rows gives 12
                // entries. Because the all -1 check above also rejects an empty post (`All` is
                // true for an empty list), this list is never empty when it is evaluated.
                List<bool> operationInQuestion = new List<bool>();
                //If User Tracks Will be applied for multiple employees
                if(!string.IsNullOrEmpty(sectionCodes) && !employeeId.HasValue)
                {
                    // Section codes arrive comma separated. Each code is passed as-is to the
                    // employee search, which is scoped to the current user.
                    List<string> sectionCodeLst = sectionCodes.Split(',').ToList();
                    List<EmployeeModel> employeeLst = GetEmployeesInSection(sectionCodeLst);
                    if (employeeLst.Count == 0)
                        return Json(new { success = false, message = EmployeeTrackRes.NoEmployeesInSection });
                    
                    var repo = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage);
                    foreach (var employee in employeeLst)
                    {
                        foreach (var item in employeeTrack)
                        {
                            // The posted row is a template: only its request type, sub-type code
                            // and track id are copied, and the employee code comes from the
                            // section member being processed.
                            OtherEmployeeTrackModel obj = new OtherEmployeeTrackModel()
                            {
                                EmployeeId = employee.EmployeeCode,
                                RequestTypeId = item.RequestTypeId,
                                OtherCode = item.OtherCode,
                                TrackId = item.TrackId == -1 ? null : item.TrackId,
                            };
                            // `canSaveTrack` starts true, so a `statusId` matching none of the
                            // three branches writes nothing yet still counts as success.
                            bool canSaveTrack = true;
                            OtherEmployeeTrackModel old = null;
                            // `Add` always inserts. `Edit` inserts or updates depending on whether
                            // a row exists. `AddIfFlowClear` inserts when no row exists and
                            // updates only a row whose `TrackId` is null.
                            if (statusId == (int)OtherEmployeeTrackStatus.Add)
                            {
                                repo.Add(obj);
                                canSaveTrack = repo.OperationResult > 0;
                            }
                            else if (statusId == (int)OtherEmployeeTrackStatus.Edit)
                            {
                                old = repo.GetOtherEmployeeTrack(employee.EmployeeCode, item.OtherCode, item.RequestTypeId);
                                if (old == null)
                                {
                                    repo.Add(obj);
                                    canSaveTrack = repo.OperationResult > 0;
                                }
                                else
                                {
                                    repo.Edit(obj);
                                    canSaveTrack = repo.OperationResult > 0;
                                }
                            }
                            else if (statusId == (int)OtherEmployeeTrackStatus.AddIfFlowClear)
                            {
                                //Only records without a track are filled in, records that already have a track are left as they are
                                old = repo.GetOtherEmployeeTrack(employee.EmployeeCode, item.OtherCode, item.RequestTypeId);
                                // In the `AddIfFlowClear` branch, a row that already has a track
                                // is skipped without writing and is still counted as success.
                                if (old == null)
                                {
                                    repo.Add(obj);
                                    canSaveTrack = repo.OperationResult > 0;
                                }
                                else if (old.TrackId == null)
                                {
                                    repo.Edit(obj);
                                    canSaveTrack = repo.OperationResult > 0;
                                }

                            }

                            // Each result is read from `repo.OperationResult`, which is used here
                            // as the outcome of the most recent repository call. A value greater
                            // than 0 counts as success.
                            if (canSaveTrack)
                            {
                                operationInQuestion.Add(true);
                                // `old` stays null after a plain add, so the audit entry is
                                // recorded as an insert; a loaded `old` makes it an edit.
                                if (AppSettings.AuditingDataEnabled)
                                    LogDataSave(employee.EmployeeCode, item.OtherCode, item.RequestTypeId, old);//Log data based on either this was save or edit for a specific employee (add,edit)
                            }
                            else
                                operationInQuestion.Add(false);

                        }
                    }
                }
                //If User Tracks will be applied for a single employee
                else
                {
                    // Single-employee mode takes the employee from the first posted row and
                    // applies that id to every row. A missing id becomes 0.
                    int employeeID = employeeTrack.Select(s => s.EmployeeId ?? 0).First();
                    var repo = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage);
                    //Check if this employee has some entities added to track, do not proceed as this is Add
                    if (isAdd)
                        if (repo.AreSectionEmployeesAssignedToTrack(new List<int> { employeeID }))
                            return Json(new { success = false, message = EmployeeTrackRes.EmployeeHasTrack });
                    // In add mode the request is rejected up front if the employee already has any
                    // track rows, so an add never mixes with existing data.
                    foreach (var item in employeeTrack)
                    {
                        OtherEmployeeTrackModel obj = new OtherEmployeeTrackModel()
                        {
                            EmployeeId = employeeID,
                            RequestTypeId = item.RequestTypeId,
                            OtherCode = item.OtherCode,
                            TrackId = item.TrackId == -1 ? null : item.TrackId,
                        };
                        OtherEmployeeTrackModel old = null;
                        // Add mode inserts without looking anything up, leaving `old` null for the
                        // audit log.
                        if (isAdd)
                            repo.Add(obj);
                        else
                        {
                            //Load Old record from DB for audit purpose 
                            if (item.OtherCode != null)
                                old = repo.GetOtherEmployeeTrack(employeeID, item.OtherCode, item.RequestTypeId);
                            else
                                old = repo.GetEmployeeTrack(employeeID, item.RequestTypeId);
                            // Rows with a sub-type code are looked up by employee, code and
                            // request type. Rows without one, the single-track request types, are
                            // looked up by employee and request type only. Whether the row is
                            // updated or inserted depends on whether a record was found.
                            if (old == null)
                                repo.Add(obj);
                            else
                                repo.Edit(obj);
                        }

                        if (repo.OperationResult > 0)
                        {
                            operationInQuestion.Add(true);
                            if (AppSettings.AuditingDataEnabled)
                                LogDataSave(employeeID, item.OtherCode, item.RequestTypeId, old);//Log data based on either this was save or edit (add,add)
                        }

                        else
                            operationInQuestion.Add(false);
                    }
                }

                //pass to ajax
                bool success;
                string msg;
                // For example, [true, false, true] is partial success and still returns `success =
                // true` with the partial message; only an all-false list returns `success =
                // false`.
                if (operationInQuestion.All(p => p == true))
                {
                    success = true;
                    msg = ValidationMessageRes.SaveSuccess;
                }
                else if (operationInQuestion.Any(p => p == true))
                {
                    success = true;
                    msg = ValidationMessageRes.SaveSuccessWithErrorinSomeRows;
                }
                else
                {
                    success = false;
                    msg = ValidationMessageRes.SaveFailed;
                }
                return Json(new { success = success, message = msg });
            }

            catch (Exception e)
            {
                // The exception text is written to the error log, and the client gets the general
                // error reply at the end of the method.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.CodeError, "Save Employee Tracks Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Writes one audit entry for a saved row without delaying the response. The new state is
        /// read back from the database inside the thread, so the "after" snapshot is whatever is
        /// stored when the thread runs.
        /// </summary>
        private void LogDataSave(int employeeCode,int? vacationCode,int requestTypeId, OtherEmployeeTrackModel oldEntity)
        {
            // Request data, user code and both connection strings are copied into locals before
            // the thread starts, so the lambda works from values read on the request thread.
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            Thread newThread = new Thread((object t) =>
            {
                // The new snapshot is looked up by employee, sub-type code and request type, with
                // the same arguments the caller used for the save.
                OtherEmployeeTrackModel newEntity = new OtherEmployeeTrackRepository(connectionString,CurrentLanguage).GetOtherEmployeeTrack(employeeCode, vacationCode, requestTypeId);
                // A null old entity makes this an Add audit entry with the insert remarks;
                // otherwise it is an Edit entry.
                var loggingModel = new LoggingModel()
                {
                    NewEntity = newEntity,
                    OldEntity = oldEntity,
                    Remarks = oldEntity == null ? $"Inserting new Vacation Track for Employee {employeeCode}" : $"Updating Vacation Track for Employee {employeeCode}",
                    RemarksAr = oldEntity == null ? $"إضافة مسار أجازة جديد للموظف {employeeCode}" : $"تعديل مسار أجازة للموظف {employeeCode}",
                    AuditType = oldEntity == null ? AuditTypes.Add : AuditTypes.Edit,
                };
                var loggingList = new List<LoggingModel>() { loggingModel };
                LogAsync(request, userCode, SystemMenus.Other_Employee_Track, loggingList, connectionString, loggingConnectionString);
            })
            {
                // A background thread does not keep the process alive, so pending audit writes can
                // be lost if the application shuts down first.
                IsBackground = true
            };
            newThread.Start();
            return;
        }
        /// <summary>
        /// Deletes one track row by its own id. The repository reports back any row it changed and
        /// any rows it removed along the way.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.DeleteEmployeeTrack))
                return View(UnAuthorized);
            try
            {
                OtherEmployeeTrackRepository repo = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage);
                OtherEmployeeTrackModel oldEntity = null;
                // The pre-delete snapshot is loaded only when auditing is on, because it is used
                // only for the log.
                if (AppSettings.AuditingDataEnabled)
                    oldEntity = repo.GetById(id);
                //Removed All Described Tracks
                OtherEmployeeTrackModel updatedRecord = null;
                List<OtherEmployeeTrackModel> deletedRecords = new List<OtherEmployeeTrackModel>();
                // `updatedRecord` and `deletedRecords` are filled through `ref` by the repository
                // and then passed unchanged to the audit log.
                repo.Delete(id, ref updatedRecord, ref deletedRecords);
                
                bool success;
                string msg;
                if (repo.OperationResult > 0)
                {
                    success = true;
                    msg = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    msg = ValidationMessageRes.DeleteFailed;
                }
                // Nothing is logged for a failed delete.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity, updatedRecord, deletedRecords);
                return Json(new { success = success, message = msg });
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.CodeError, "Delete Employee Tracks Error", false);


            }
            // Reached only after an exception has been logged, because the try block always
            // returns.
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Builds a delete audit batch on a background thread: one Edit entry pairing the
        /// pre-delete snapshot with the updated record, if the repository returned one, then one
        /// Delete entry per removed record. For example, an updated record plus 2 removed rows
        /// gives 3 entries.
        /// </summary>
        private void LogDataDelete(OtherEmployeeTrackModel oldEntity, OtherEmployeeTrackModel updatedRecord, List<OtherEmployeeTrackModel> deletedRecords)
        {
            var request = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            string connectionString = ConnectionString;
            string loggingConnectionString = LoggingConnectionString;
            Thread newThread = new Thread((object t) =>
            {
                // All entries in the batch share remarks built from the pre-delete snapshot's
                // `EmployeeId`.
                string remarks = $"Removing Vacation Track for Employee {oldEntity.EmployeeId}";
                string remarksAr = $"حذف مسار أجازة للموظف {oldEntity.EmployeeId}";
                List<LoggingModel> loggingList = new List<LoggingModel>();
                if (updatedRecord != null)
                {
                   
                    loggingList.Add(new LoggingModel()
                    {
                        NewEntity = updatedRecord,
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Edit
                    });
                }
                foreach (var record in deletedRecords)
                {
                    loggingList.Add(new LoggingModel()
                    {
                        OldEntity = record,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Delete
                    });
                }
                // The whole batch is passed to `LogAsync` in one call, tagged with the
                // other-employee-track menu.
                LogAsync(request, userCode, SystemMenus.Other_Employee_Track, loggingList, connectionString, loggingConnectionString);
            })
            {
                IsBackground = true
            };
            newThread.Start();
            return;
        }
        /// <summary>
        /// Lets the client ask, before a section-wide save, whether any employee in the given
        /// sections already has track rows.
        /// </summary>
        [HttpPost]
        public ActionResult CheckEmployeesHaveTrack(string sectionCodes)
        {
            List<string> sectionCodeLst = (sectionCodes).Split(',').ToList();
            List<EmployeeModel> employeeLst = GetEmployeesInSection(sectionCodeLst);
            // Returns `hasTrackRecord = false` when the search finds no employees, without
            // querying track rows.
            if (employeeLst != null && employeeLst.Any())
            {
                bool hasRecord = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage).AreSectionEmployeesAssignedToTrack(employeeLst.Select(p => p.EmployeeCode).ToList());
                return Json(new { hasTrackRecord = hasRecord });
            }
            return Json(new { hasTrackRecord = false });
        }
        /// <summary>
        /// Finds the employees in the given sections. The search carries the current user's
        /// employee list, location and allowed locations alongside the section codes.
        /// </summary>
        List<EmployeeModel> GetEmployeesInSection(List<string> sectionCodeLst)
        {
            EmployeeSearch employeeSearchEntities = new EmployeeSearch(true)
            {
                SectionCode = sectionCodeLst,
                UserEmployees =CurrentUser.UserEmployees,
                LocationCode = CurrentUser.LocationCode,
                SrchUserLocations = CurrentUser.UserLocations.Select(x => x.LocationCode).ToList()
            };
            return new EmployeeRepository(ConnectionString, CurrentLanguage).GetEmployees(employeeSearchEntities, CurrentCountry);
        }
        /// <summary>
        /// Returns the vacation track for one employee, request type and vacation code, but only
        /// when the `WFWorkByVacationTracks` setting is true.
        /// </summary>
        public JsonResult GetVacationEmployeeTrack(int employeeId, int requestTypeId,byte vacationCode)
        {
            // The setting value is parsed with `Convert.ToBoolean`, which expects text such as
            // "true" or "false".
            bool isWorkByTrack = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFWorkByVacationTracks").ConfigValue);
            if (isWorkByTrack)
            {
                OtherEmployeeTrackRepository repo = new OtherEmployeeTrackRepository(ConnectionString,CurrentLanguage);
                var vacationTrack = repo.GetVacationEmployeeTrack(employeeId, requestTypeId, vacationCode);
                return Json(vacationTrack, JsonRequestBehavior.AllowGet);
            }
            // With the setting off, an empty model is returned so the client gets a response of
            // the same shape.
            return Json(new OtherEmployeeTrackModel(), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns only the track id and name for one employee, sub-type code and request type.
        /// </summary>
        public JsonResult GetOtherEmployeeTrack(int employeeId, int otherCode, int requestTypeCode)
        {
            OtherEmployeeTrackRepository repo = new OtherEmployeeTrackRepository(ConnectionString, CurrentLanguage);
            // When no row exists, the null-conditional accesses send `trackId` and `trackName` as
            // null instead of throwing.
            EmployeeTrackModel employeeTrackModel = repo.GetOtherEmployeeTrack(employeeId, otherCode, requestTypeCode);
            return Json(
                new
                {
                    trackId = employeeTrackModel?.TrackId,
                    trackName = employeeTrackModel?.TrackName
                }, JsonRequestBehavior.AllowGet);

        }
        #endregion
    }
}
