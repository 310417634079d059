/*
 * An MVC controller manages workflow tracks and their "max days" additional tracks through
 * TrackRepository. Each write action reads the repository's OperationResult to build a Json
 * Tuple<bool, string> of success flag and localized message, and logs any exception before
 * returning a general error. When AppSettings.AuditingDataEnabled is on, it loads the old entity
 * before writing and the new one after. A background thread then turns the pair into LoggingModel
 * entries for LogAsync. Read endpoints serve Kendo grids and drop-downs as Json, and some of them
 * are cached on the client for 60 seconds.
 */
using BLL.AdminComm;
using BLL.Base;
using BLL.Common;
using BLL.WorkFlow;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.WorkFlow;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using DALTATOArchitectureBase.Paging;
using Kendo.Mvc.Extensions;
using Models.Common;
using Models.Base.Resources;
using Models.WorkFlow.Resources;
using BLL.Appraisal;
using LookupRepository = BLL.WorkFlow.LookupRepository;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Members used without qualification here, such as ConnectionString, CurrentLanguage,
    /// CurrentUser, CheckAuthorization, UnAuthorized, LogAsync and GetClientDateTime, are not
    /// declared in this class and come through BaseController. Every action creates its own
    /// repository instances, so the controller keeps no state between requests.
    /// </summary>
    public class TrackController : BaseController
    {
        /// <summary>
        /// Index is the only action here marked with the Audit attribute.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            // A failed privilege check returns the UnAuthorized view with a normal response rather
            // than an HTTP error status. The same pattern is used by every guarded action below,
            // including the ones that otherwise return Json.
            if (!CheckAuthorization((int)WorkFlowPrivileges.ViewAll))
                return View(UnAuthorized);

            return View();
        }

        public ActionResult Track_Read([DataSourceRequest] DataSourceRequest request, Models.Personal.SerchEmpTrackModel employeeSearch)
        {
            // The Kendo grid request is converted to the repository's paging request, while
            // employeeSearch carries the search filter. Items holds one page and Count holds the
            // total that the grid needs for its pager.
            PagingResult<TrackModel> result = new TrackRepository(ConnectionString, CurrentLanguage).GetAll(employeeSearch, ConvertDataSourceRequestToPagingRequest(request));
            var gridResult = new DataSourceResult { Data = result.Items, Total = result.Count };

            // AllowGet is needed because MVC refuses to return Json to a GET request without it,
            // and the grid reads with GET.
            return Json(gridResult, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // A present id means an existing track is being opened, so the Edit privilege is
            // required; a null id means a new track and requires Add.
            WorkFlowPrivileges privilege = (id != null) ? WorkFlowPrivileges.Edit : WorkFlowPrivileges.Add;

            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            TrackModel viewModel;

            TrackRepository repository = new TrackRepository(ConnectionString, CurrentLanguage);

            if (id != null)
            {
                viewModel = repository.GetById(id.Value);

                // The stored value is a comma-separated list of user type codes, turned into a
                // list of ints for the form. For example, "3,7" becomes [3, 7]. Each item must
                // parse as an int, or int.Parse throws and the action fails.
                if (!string.IsNullOrEmpty(viewModel.SendEmailAfterTrackToUserTypes))
                {
                    viewModel.SendEmailToUserTypes = viewModel.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                }

                // This flag lets the view know the track already has pending requests.
                // GetValueOrDefault passes 0 when TrackId is null.
                viewModel.IsUsedInPendingRequest = CheckTrackUsedInPendingRequest(viewModel.TrackId.GetValueOrDefault(), viewModel.RequestTypeId);
            }
            else
            {
                // A new track starts with IsOrdered and SkippSendEmailAfterTrack set to true.
                viewModel = new TrackModel();
                viewModel.IsOrdered = true;
                viewModel.SkippSendEmailAfterTrack = true;
            }

            LookupRepository repoL = new LookupRepository(ConnectionString, CurrentLanguage);
            // The list of user types for the step picker shows the Arabic or English name
            // according to CurrentLanguage. UniqueId is built as the type code with "_0" appended,
            // for example 5 becomes "5_0".
            ViewBag.LstUserTypes = repoL.GetAllUserTypesAndOrg()
                .Select(p => new TrackDetailModel { UserTypeName = CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name, UniqueId = p.UserTypeCode.ToString() + "_0" });

            // An Ajax call gets the partial view, for example for a popup, and a normal navigation
            // gets the full page with the same model.
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(viewModel) : View(viewModel);
        }

        [HttpPost]
        public ActionResult CheckTrackOptions(TrackModel model)
        {
            // Checking options only needs the View privilege, not Add or Edit.
            if (!CheckAuthorization((int)WorkFlowPrivileges.View))
                return View(UnAuthorized);

            TrackRepository repo = new TrackRepository(ConnectionString, CurrentLanguage);
            // The repository returns a code: 1 means the options are acceptable, and -1, -2 and -3
            // each map to a specific TrackRes message. Any other code, such as 0, gives
            // isDoneSuccess false with an empty message.
            int trackOptionCode = repo.CheckTrackOptions(model);
            bool isDoneSuccess = trackOptionCode == 1;

            string message = string.Empty;
            switch (trackOptionCode)
            {
                case -1:
                    message = TrackRes.MsgCheckDefaultTrack;
                    break;
                case -2:
                    message = TrackRes.MsgCheckBridgeTrack;
                    break;
                case -3:
                    message = TrackRes.MsgCheckTrackOptions;
                    break;
                default:
                    break;
            }

            // The result is a two-field tuple of success and message, the same shape that every
            // write action here returns.
            return Json(new Tuple<bool, string>(isDoneSuccess, message));
        }

        [HttpPost]
        public ActionResult Save(TrackModel track)
        {
            // The posted TrackId decides the privilege: with an id the save is an edit, and
            // without one it is an add.
            if (!CheckAuthorization((int)(track.TrackId != null ? WorkFlowPrivileges.Edit : WorkFlowPrivileges.Add)))
                return View(UnAuthorized);

            // Validation errors are folded into one message by GetModelError and returned as a
            // failed tuple, so nothing is written.
            if (!ModelState.IsValid)
            {
                return Json(new Tuple<bool, string>(false, GetModelError()));
            }

            try
            {
                if (track.RequestTypeId == (int)RequestTypes.CandidateRequest)
                {
                    // A candidate request track may not contain a direct manager step. Such a save
                    // is refused before any repository work.
                    if (track.WF_TrackDetail.Any(p => p.UserTypeId == (int)UserTypes.DirectManager))
                    {
                        return Json(new Tuple<bool, string>(false, TrackRes.MsgCantAddDirectManagerToHireCandidateRequestTrack));
                    }
                }

                TrackRepository repository = new TrackRepository(ConnectionString, CurrentLanguage);

                TrackModel oldEntity = null;

                // The pre-edit snapshot is taken before Edit runs, so the audit can compare old
                // with new. It is only fetched when editing with auditing on; otherwise oldEntity
                // stays null, and LogDataSave treats null as an insert.
                if (track.TrackId.HasValue && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetTrackById(track.TrackId.Value);
                }

                // For penalty tracks the repository is asked whether another track already allows
                // skipping penalty requests. The current TrackId, null for a new track, is passed
                // along, and a positive answer refuses the save.
                if (track.RequestTypeId == (int)RequestTypes.Penalty && repository.CheckIfExistTrackAllowSkipPenaltyReq(track.TrackId))
                {
                    return Json(new Tuple<bool, string>(false, TrackRes.MsgExistTrackAllowSkipPenaltyReq));
                }

                bool isNew = false;

                // This flag is forced to true on every save, whatever the form posted.
                track.SkippSendEmailAfterTrack = true;

                if (track.TrackId != null)
                {
                    repository.Edit(track);
                }
                else
                {
                    isNew = true;
                    // Add returns the new key, which is written back onto the model so the audit
                    // call below can use TrackId.Value.
                    track.TrackId = repository.Add(track);
                }

                bool success;
                string message;

                // Zero counts as success here, so a result of 0 is reported as saved; Delete, by
                // contrast, needs a value above zero.
                if (repository.OperationResult >= 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;

                    // Only a newly added default track triggers this. The "SyncEmployeeNow" config
                    // parameter is set to "true", and the result of Edit is discarded.
                    if (isNew && track.IsDefault)
                    {
                        ConfigParameterRepository configParameterRepository = new ConfigParameterRepository(ConnectionString, CurrentLanguage);

                        var paramObj = configParameterRepository.GetById("SyncEmployeeNow");
                        paramObj.ConfigValue = "true";
                        _ = configParameterRepository.Edit(paramObj);
                    }
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                if (success)
                {
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // TrackId is non-null at this point, because it was either posted for an
                        // edit or assigned by Add.
                        LogDataSave(track.TrackId.Value, oldEntity);
                    }
                }

                return Json(new Tuple<bool, string>(success, message));
            }
            catch (System.Exception ex)
            {
                // The exception is written to the log as Fatal with no rethrow. Control falls
                // through to the GeneralError response after the catch.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Fatal, "Save Track Error", false);
            }

            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Values that come from the request (the request object, user code and both connection
        /// strings) are copied into locals before the thread starts, so the delegate uses only
        /// those captures. The new entity is reloaded from the database on the request thread, and
        /// only building and writing the audit entries runs in the background.
        /// </summary>
        private void LogDataSave(int trackId, TrackModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            TrackRepository repository = new TrackRepository(connectionString, CurrentLanguage);

            var newEntity = repository.GetTrackById(trackId);

            var thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(delegate (object param)
            {
                List<LoggingModel> AuditEntities = new List<LoggingModel>();

                // A null old entity means the save was an insert, so a single Insert entry holding
                // the new track is logged.
                if (oldEntity == null)
                {
                    AuditEntities.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting new Track " + newEntity.TrackNameEn,
                        RemarksAr = "إضافة مسار جديد " + newEntity.TrackName,
                        AuditType = AuditTypes.Insert
                    });
                }
                else
                {
                    // The detail lists are copied before the properties are nulled; without the
                    // copy, the details would be lost along with the property. Both lists must be
                    // non-null, or the List constructor throws inside the thread.
                    var oldDetail = new List<TrackDetailModel>(oldEntity.WF_TrackDetail);
                    var newDetail = new List<TrackDetailModel>(newEntity.WF_TrackDetail);

                    // Nulling the collections keeps the header-level AfterUpdate entry from
                    // carrying the detail rows, which are logged separately below.
                    oldEntity.WF_TrackDetail = null;
                    newEntity.WF_TrackDetail = null;

                    string generalRemarksEn = "Updating Track " + newEntity.TrackNameEn;
                    string generalRemarksAr = "تعديل مسار " + newEntity.TrackName;

                    AuditEntities.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = generalRemarksEn,
                        RemarksAr = generalRemarksAr,
                        AuditType = AuditTypes.AfterUpdate
                    });


                    // Details are not matched one by one. Every old detail is logged as a Delete
                    // and every new one as an Insert. For example, 2 old and 3 new details produce
                    // 1 + 2 + 3 = 6 entries.
                    foreach (var item in oldDetail)
                    {
                        AuditEntities.Add(new LoggingModel
                        {
                            OldEntity = item,
                            Remarks = generalRemarksEn,
                            RemarksAr = generalRemarksAr,
                            AuditType = AuditTypes.Delete
                        });
                    }

                    foreach (var item in newDetail)
                    {
                        AuditEntities.Add(new LoggingModel
                        {
                            NewEntity = item,
                            Remarks = generalRemarksEn,
                            RemarksAr = generalRemarksAr,
                            AuditType = AuditTypes.Insert
                        });
                    }
                }

                // All entries go to LogAsync in one call under the TimeManagement_Tracks menu,
                // together with the user and request captured earlier.
                LogAsync(request, userCode, SystemMenus.TimeManagement_Tracks, AuditEntities, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };

            thread.Start();
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)(WorkFlowPrivileges.Delete)))
                return View(UnAuthorized);

            try
            {
                TrackRepository repository = new TrackRepository(ConnectionString, CurrentLanguage);

                TrackModel oldEntity = null;

                // The snapshot must be read before Delete runs, because the row is gone afterwards
                // and the audit needs its names and values.
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetTrackById(id);
                }

                repository.Delete(id);

                bool success;
                string message;

                // Only a positive result counts as deleted. A result of -1 means the track is
                // still linked to employees and gets its own message, and any other result gives
                // the generic failure.
                if (repository.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    if (repository.OperationResult == -1)
                    {
                        message = TrackRes.MsgTrackRelatedToEmployees;
                    }
                    else
                    {
                        message = ValidationMessageRes.DeleteFailed;
                    }
                }

                if (success)
                {
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // oldEntity is non-null here, because it was loaded under the same
                        // AuditingDataEnabled condition before the delete.
                        LogDataDelete(oldEntity);
                    }
                }

                return Json(new Tuple<bool, string>(success, message));
            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Fatal, "Delete Track Error", false);
            }

            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Logs a single Delete entry for the removed track on a background thread, with the
        /// request, user and connection strings captured first.
        /// </summary>
        private void LogDataDelete(Models.WorkFlow.TrackModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(delegate (object param)
            {
                LoggingModel log = new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = "Removing Track " + oldEntity.TrackNameEn,
                    RemarksAr = "حذف مسار " + oldEntity.TrackName,
                    AuditType = AuditTypes.Delete
                };

                LogAsync(request, userCode, SystemMenus.TimeManagement_Tracks, new List<LoggingModel>() { log }, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };

            thread.Start();
        }


        /// <summary>
        /// The form for one max-days rule of a track. The parent track is loaded and attached in
        /// both modes so the view can show it.
        /// </summary>
        public ActionResult AddtionalTrack(int trackId, int? trackMaxDaysId)
        {
            TrackRepository trackRepository = new TrackRepository(ConnectionString, CurrentLanguage);

            var viewTrack = trackRepository.GetById(trackId);
            TrackMaxDaysModel viewModel = new TrackMaxDaysModel();

            // Editing reloads the saved rule and stamps ModifiedBy and ModificationDate. The
            // current UTC time is turned into client time by GetClientDateTime.
            if (trackMaxDaysId != null)
            {
                viewModel = trackRepository.GetTrackMaxDaysById(trackMaxDaysId.Value);
                viewModel.WF_Track = viewTrack;
                viewModel.TrackId = trackId;
                viewModel.ModifiedBy = CurrentUser.UserCode;
                viewModel.ModificationDate = GetClientDateTime(System.DateTime.UtcNow);
            }
            else
            {
                viewModel.WF_Track = viewTrack;
                viewModel.TrackId = trackId;
                // A new rule gets its starting MinDaysCount from the repository, based on the
                // rules that already exist for the track, and is stamped with CreatedBy and
                // CreationDate.
                viewModel.MinDaysCount = trackRepository.GetNextMinDaysCount(trackId);
                viewModel.CreatedBy = CurrentUser.UserCode;
                viewModel.CreationDate = GetClientDateTime(System.DateTime.UtcNow);
            }


            LookupRepository repoL = new LookupRepository(ConnectionString, CurrentLanguage);
            // The user type picker here builds UniqueId as the type code followed by ",0,False".
            // For example, 5 becomes "5,0,False", a different format from the one used by Save.
            ViewBag.LstUserTypes = repoL.GetAllUserTypesAndOrg()
                .Select(p => new TrackMaxDaysDetailModel { UserTypeName = CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name, UniqueId = p.UserTypeCode.ToString() + ",0,False" });

            return View(viewModel);
        }

        public ActionResult TrackMaxDays_Read([DataSourceRequest] DataSourceRequest request, int trackId)
        {
            TrackRepository trackRepository = new TrackRepository(ConnectionString, CurrentLanguage);

            // ToDataSourceResult applies the grid's paging, sorting and filtering to whatever
            // GetTrackMaxDays returns for the track.
            return Json(trackRepository.GetTrackMaxDays(trackId).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult AddtionalTrack(TrackMaxDaysModel track)
        {
            // A present TrackMaxDaysId means an edit and needs the Edit privilege; otherwise Add
            // is required.
            if (!CheckAuthorization((int)(track.TrackMaxDaysId != null ? WorkFlowPrivileges.Edit : WorkFlowPrivileges.Add)))
                return View(UnAuthorized);

            try
            {
                TrackRepository repository = new TrackRepository(ConnectionString, CurrentLanguage);

                TrackMaxDaysModel oldEntity = null;

                // As in Save, the old rule is read before the write, and only for an edit with
                // auditing enabled.
                if (track.TrackMaxDaysId.HasValue && AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetTrackMaxDaysById(track.TrackMaxDaysId.Value);
                }

                if (track.TrackMaxDaysId != null)
                {
                    repository.EditTrackMaxDays(track);
                }
                else
                {
                    // The new key is written back so LogTrackMaxDaysDataSave can reload the saved
                    // rule by id.
                    track.TrackMaxDaysId = repository.AddTrackMaxDays(track);
                }

                bool success;
                string message;

                // As with track saves, an OperationResult of zero or more is treated as success.
                if (repository.OperationResult >= 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                if (success)
                {
                    if (AppSettings.AuditingDataEnabled)
                    {
                        LogTrackMaxDaysDataSave(track.TrackMaxDaysId.Value, oldEntity);
                    }
                }

                return Json(new Tuple<bool, string>(success, message));
            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Fatal, "Save Track MaxDays Error", false);
            }

            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// The saved rule and its parent track are both reloaded on the request thread, the track
        /// only for its names in the remarks. The log is then built in the background using the
        /// same Delete-all and Insert-all scheme for details as LogDataSave.
        /// </summary>
        private void LogTrackMaxDaysDataSave(int trackMaxDaysId, Models.WorkFlow.TrackMaxDaysModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            TrackRepository repository = new TrackRepository(connectionString, CurrentLanguage);

            TrackMaxDaysModel newEntity = repository.GetTrackMaxDaysById(trackMaxDaysId);
            TrackModel track = repository.GetTrackById(newEntity.TrackId);


            var thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(delegate (object param)
            {
                List<LoggingModel> AuditEntities = new List<LoggingModel>();

                if (oldEntity == null)
                {
                    AuditEntities.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting new Track MaxDays " + track.TrackNameEn,
                        RemarksAr = "إضافة مسار إضافى جديد " + track.TrackName,
                        AuditType = AuditTypes.Insert
                    });
                }
                else
                {
                    // The detail lists are copied before the properties are nulled, and both must
                    // be non-null for the copies to succeed.
                    var oldDetail = new List<TrackMaxDaysDetailModel>(oldEntity.WF_TrackMaxDaysDetail);
                    var newDetail = new List<TrackMaxDaysDetailModel>(newEntity.WF_TrackMaxDaysDetail);

                    oldEntity.WF_TrackMaxDaysDetail = null;
                    newEntity.WF_TrackMaxDaysDetail = null;

                    string generalRemarksEn = "Updating Track MaxDays " + track.TrackNameEn;
                    string generalRemarksAr = "تعديل مسار إضافى " + track.TrackName;

                    AuditEntities.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = generalRemarksEn,
                        RemarksAr = generalRemarksAr,
                        AuditType = AuditTypes.AfterUpdate
                    });


                    foreach (var item in oldDetail)
                    {
                        AuditEntities.Add(new LoggingModel
                        {
                            OldEntity = item,
                            Remarks = generalRemarksEn,
                            RemarksAr = generalRemarksAr,
                            AuditType = AuditTypes.Delete
                        });
                    }

                    foreach (var item in newDetail)
                    {
                        AuditEntities.Add(new LoggingModel
                        {
                            NewEntity = item,
                            Remarks = generalRemarksEn,
                            RemarksAr = generalRemarksAr,
                            AuditType = AuditTypes.Insert
                        });
                    }
                }

                LogAsync(request, userCode, SystemMenus.TimeManagement_Tracks, AuditEntities, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };

            thread.Start();
        }

        [HttpPost]
        public ActionResult CopyTrack(int trackId)
        {

            // Copying is guarded by Privileges.CopyAccessPermissions, which comes from a different
            // enum than the WorkFlowPrivileges used elsewhere here.
            if (!CheckAuthorization((int)Privileges.CopyAccessPermissions))
                return View(UnAuthorized);
            try
            {

                bool success = false;

                int currentUserCode = CurrentUser.UserCode;

                string message;

                TrackRepository repository = new TrackRepository(ConnectionString, CurrentLanguage);

                // The track copy and the copy of its employee assignments run in one ambient
                // transaction with the maximum allowed timeout. If Complete is not called,
                // disposing the scope rolls back any work enlisted in it.
                using (System.Transactions.TransactionScope transactionScope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required, new System.Transactions.TransactionOptions() { Timeout = System.Transactions.TransactionManager.MaximumTimeout }))
                {
                    // CopyTrack returns the new track's id, which becomes the target of the
                    // employee-track copy.
                    var trackNewId = repository.CopyTrack(trackId);

                    if (repository.OperationResult > 0)
                    {
                        EmployeeTrackRepository empTackRepository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);
                        empTackRepository.CopyEmployeeTrack(trackId, trackNewId);
                    }
                    // This reads the same track repository's OperationResult as the check above.
                    // Only a positive value marks success and lets the scope complete.
                    if (repository.OperationResult > 0)
                    {
                        success = true;
                    }

                    if (success)
                        transactionScope.Complete();
                }

                // The message is chosen after the scope is disposed, so a successful answer is
                // sent only once the transaction has been committed.
                if (success)
                {
                    message = TrackRes.SaveCopySuccess;
                }
                else
                {
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new Tuple<bool, string>(success, message));

            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Fatal, "Copy Track Error", false);
            }

            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        public ActionResult DeleteAddtionalTrack(int id)
        {
            if (!CheckAuthorization((int)(WorkFlowPrivileges.Delete)))
                return View(UnAuthorized);

            try
            {
                TrackRepository repository = new TrackRepository(ConnectionString, CurrentLanguage);

                TrackMaxDaysModel oldEntity = null;

                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetTrackMaxDaysById(id);
                }

                // The max-days rule is removed by id, and only a positive OperationResult counts
                // as deleted.
                repository.DeleteTrackMaxDays(id);

                bool success;
                string message;

                if (repository.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                if (success)
                {
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // oldEntity was loaded under the same auditing condition, so it is
                        // non-null here.
                        LogTrackMaxDaysDataDelete(oldEntity);
                    }
                }

                return Json(new Tuple<bool, string>(success, message));
            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Fatal, "Delete Track MaxDays Error", false);
            }

            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        private void LogTrackMaxDaysDataDelete(Models.WorkFlow.TrackMaxDaysModel oldEntity)
        {

            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            // The parent track is looked up with GetById, not GetTrackById, and only its names are
            // used in the remarks. The lookup runs before the background thread starts.
            TrackRepository repository = new TrackRepository(ConnectionString, CurrentLanguage);
            TrackModel track = repository.GetById(oldEntity.TrackId);

            var thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(delegate (object param)
            {
                LoggingModel log = new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = "Removing Track Max Days " + track.TrackNameEn,
                    RemarksAr = "حذف مسارإضافى " + track.TrackName,
                    AuditType = AuditTypes.Delete
                };

                LogAsync(request, userCode, SystemMenus.TimeManagement_Tracks, new List<LoggingModel>() { log }, connectionString, loggingConnectionString);
            }))
            { IsBackground = true };

            thread.Start();
        }

        /// <summary>
        /// Dispatches on request type to the repository that stores that kind of request, and asks
        /// whether any request is tied to this track. Types without their own case go to
        /// MasterRequestsSignatureRepository, the only repository here that also receives the
        /// request type id.
        /// </summary>
        public bool CheckTrackUsedInPendingRequest(int trackId, int requestTypeId)
        {
            bool isUsed;
            switch (requestTypeId)
            {
                case (int)RequestTypes.Vacation:
                    CombinedVacationsRequestRepository vacRepository = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = vacRepository.CheckHavePendingRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.Permission:
                    PermissionRequestRepository perRepository = new PermissionRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = perRepository.CheckHavePermissionRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.Overtime:
                    OverTimeRequestRepository overRepository = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = overRepository.CheckHaveOverTimeRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.AirTicket:
                    AirTicketRequestRepository airRepository = new AirTicketRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = airRepository.CheckHaveAirTicketRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.FingerPrint:
                    FingerPrintRequestRepository finRepository = new FingerPrintRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = finRepository.CheckHaveFingerPrintRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.NewHire:
                    NewHireRequestRepository hireRepository = new NewHireRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = hireRepository.CheckHaveNewHireRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.Resignation:
                    ResignationRequestRepository resignRepository = new ResignationRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = resignRepository.CheckHaveResignationRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.Casual:
                    CasualRequestRepository casualRepository = new CasualRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = casualRepository.CheckHaveCasualRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.Loan:
                    LoanRequestRepository loanRepository = new LoanRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = loanRepository.CheckHaveLoanRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.Promotion:
                    PromotionRequestRepository promotionRepository = new PromotionRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = promotionRepository.CheckHavePromotionRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.Penalty:
                    PenaltyRequestRepository penaltyRequestRepository = new PenaltyRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = penaltyRequestRepository.CheckHavePenaltyRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.ChangeDayoffRequest:
                    ChangeDayoffRequestRepository changeDayoffRequestRepository = new ChangeDayoffRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = changeDayoffRequestRepository.CheckHaveChangeDayoffRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.ApprovalForOvertimeRequest:
                    OverTimeRequestFinalSignatureRepository reqInstSignatureRepo = new OverTimeRequestFinalSignatureRepository(ConnectionString, CurrentLanguage);
                    isUsed = reqInstSignatureRepo.CheckHaveFinalApprovalForOvertimeRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.DepartmentRequest:
                    NewEmployeesRequestRepository newEmployeesRequestRepository = new NewEmployeesRequestRepository(ConnectionString, CurrentLanguage);
                    isUsed = newEmployeesRequestRepository.CheckHaveNewEmployeesRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.CompensationRequestForADayOfRest:
                    CompensationRequestForADayOfRestRepository compensationRequestForADayOfRestRepository = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage);
                    isUsed = compensationRequestForADayOfRestRepository.CheckHaveCompensationRequestForADayOfRestByTrackId(trackId);
                    break;
                case (int)RequestTypes.CompensationRequestFinalDayRestSignature:
                    CompensationRequestFinalDayRestSignatureRepository compensationRequestFinalDayRestSignatureRepository = new CompensationRequestFinalDayRestSignatureRepository(ConnectionString, CurrentLanguage);
                    isUsed = compensationRequestFinalDayRestSignatureRepository.CheckHaveFinalApprovalForCompensationRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.DisclaimerRequest:
                    DisclaimerRequestSignatureRepository DisclaimerRequestSignatureRepo = new DisclaimerRequestSignatureRepository(ConnectionString, CurrentLanguage);
                    isUsed = DisclaimerRequestSignatureRepo.CheckHaveDisclaimerRequestByTrackId(trackId);
                    break;
                default:
                    MasterRequestsSignatureRepository RequestTypesSignatureRepo = new MasterRequestsSignatureRepository(ConnectionString, CurrentLanguage);
                    // The shared signature repository handles every remaining request type, so it
                    // needs requestTypeId to know which requests to look at.
                    isUsed = RequestTypesSignatureRepo.CheckHavePendingRequestByTrackId(trackId, requestTypeId);
                    break;
            }

            return isUsed;
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so a newly saved track can take up
        /// to a minute to appear in the list.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetTracksByRequestType(int requestTypeId, bool? isOverloadBudget)
        {
            TrackRepository repository = new TrackRepository(ConnectionString, CurrentLanguage);
            // A missing isOverloadBudget is treated as false.
            List<TrackModel> result = repository.GetTracksByRequestType(requestTypeId, isOverloadBudget ?? false);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetAppraisalTracksForBonusRequest()
        {
            TrackRepository repository = new TrackRepository(ConnectionString, CurrentLanguage);
            // Bonus requests look up their appraisal tracks under the PromotionPayroll request
            // type.
            List<TrackModel> result = repository.GetAppraisalTracksByRequestType((int)RequestTypes.PromotionPayroll);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetAppraisalTracksPromotion()
        {
            TrackRepository repository = new TrackRepository(ConnectionString, CurrentLanguage);
            // Promotion requests use the promotion-specific appraisal track query with
            // RequestTypes.Promotion.
            List<TrackModel> result = repository.GetAppraisalTracksPromotionByRequestType((int)RequestTypes.Promotion);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Like the track lookups above, this answer is cached in the browser for 60 seconds for
        /// each combination of query values.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetLevelsByRequestType(int? requestTypeCode, int? trackId, byte isClosed)
        {
            TrackRepository repository = new TrackRepository(ConnectionString, CurrentLanguage);
            // Any non-zero isClosed returns every level, ignoring requestTypeCode and trackId.
            if (isClosed > 0)
            {
                var resultLevels = repository.GetAllLevels(CurrentLanguage);
                return Json(resultLevels, JsonRequestBehavior.AllowGet);
            }
            else
            {
                // Otherwise the levels are filtered by request type, with a null code passed as 0,
                // and by track, with drop-down text in the Normal kind.
                List<LevelModel> result = repository.GetLevelsByRequestType(CurrentLanguage, requestTypeCode ?? 0, trackId, DropDownTextKinds.Normal);
                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }
    }
}
