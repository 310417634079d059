/*
 * Handles the final signature step for compensation requests for a day of rest. It lists the
 * signatures pending for the current user, shows one signature with its computed compensation
 * figures, saves one or many signatures, and notifies people afterwards. The GET Save and the POST
 * Save both derive worked time from either a mission permission or attendance data, convert it to
 * hours and pass it to CalcCompensationRequestFinal. When a signature on the request is already
 * done, they reuse the figures stored with it instead. The POST Save writes each row in its own
 * transaction and queues successful rows for the Firebase and e-mail senders, and it hands a
 * pre-save snapshot to the audit logger; each of these three runs on its own background thread.
 * The grid read action caches its query result in TempData so later pages reuse it.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Logging;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// MVC controller for the final signature on compensation requests for a day of rest. It relies
    /// on inherited members such as CheckAuthorization, ConnectionString, CurrentLanguage,
    /// CurrentUser, GetSignatureLink and the thread-data helpers, none of which are declared in
    /// this class.
    /// </summary>
    public class CompensationRequestFinalDayRestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// The request type is fixed for the whole controller. RequestTypeInt is its integer form,
        /// used for repository lookups, signature links and notification payloads.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.CompensationRequestFinalDayRest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        /// <summary>
        /// Viewing needs the signature authority, and a failure renders the UnAuthorized view. The
        /// request type's two comment-mandatory flags and the allowance type list go to the view,
        /// and a given requestId is forwarded through ViewBag.RequestId.
        /// </summary>
        [Audit]
        public ActionResult Index(int? requestId)
        {
            if (!CheckAuthorization((int)VacationSystemUserAuthorities.CompensationRequestFinalDayRestSignature))
                return View(UnAuthorized);

            RequestTypeModel requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.AllowanceType = CommonHelper.GetAllowanceType();
            if (requestId != null)
                ViewBag.RequestId = requestId;
            return View();
        }

        /// <summary>
        /// Grid data source. The query runs only on page 1 or when isSearch is true, and the full
        /// list is stored in TempData; other pages reuse that list. Peek reads the entry without
        /// marking it for removal, so it survives for the next paging request. Paging, sorting and
        /// filtering of the cached list happen in memory through ToDataSourceResult.
        /// </summary>
        public ActionResult CompensationRequestFinal_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            if (request.Page == 1 || isSearch == true)
            {
                // Whatever user id arrives in the search model is replaced with the logged-in
                // user's code, so only that user's signatures are listed.
                searchModel.SrchUserId = CurrentUser.UserCode;
                CompensationRequestFinalDayRestSignatureRepository repo = new CompensationRequestFinalDayRestSignatureRepository(ConnectionString, CurrentLanguage);
                TempData["CompensationRequestFinalSignatures"] = repo.GetCompensationRequestFinalsByUser(searchModel);
            }
            List<CompensationRequestFinalDayRestSignatureModel> model = TempData.Peek("CompensationRequestFinalSignatures") as List<CompensationRequestFinalDayRestSignatureModel>;
            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Opens the signing form for one signature, which needs the edit authority rather than the
        /// save authority checked by the POST overload. It loads the request, the employee and the
        /// employee's photo for display, derives worked time, and then either calculates the
        /// compensation figures or takes them from an already completed signature.
        /// </summary>
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            if (!CheckAuthorization((int)VacationSystemUserAuthorities.CompensationRequestFinalDayRestSignatureEdit))
                return View(UnAuthorized);

            // Both ids arrive encrypted. DecryptUrl restores the text and Convert parses it, so a
            // value that does not decrypt to a number makes Convert throw.
            var id = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strId));
            long requestId = Convert.ToInt64(BLL.Base.EncryptionManager.DecryptUrl(strRequestId));
            var requestRepo = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage);
            CompensationRequestForADayOfRestModel compensationRequestModel = requestRepo.GetDetailsById(requestId);
            EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employeeMiniInfo = empRepository.GetEmployeeInfo(compensationRequestModel.EmployeeCode);
            EmployeeModel list = employeeMiniInfo;
            // Awaiting the photo is the only asynchronous step in the action; everything else runs
            // synchronously.
            list.UserImage = await GetEmployeeImage(employeeMiniInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeMiniInfo;
            ViewBag.CompensationRequestModel = compensationRequestModel;
            double employeeOverTimeMinutes;
            // WFDailyWorkingHours is read as a whole number of hours. It is the default length of
            // one day in the calculation and the credit given to employees without clock data.
            int dailyWorkingHours = Convert.ToInt32(CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue);
            // Employees flagged OutofattendanceMachine have no clock data, so they are credited
            // with exactly one standard day. employeeOverTimeMinutes gets dailyWorkingHours, a
            // value in hours, and the time-in and time-out fields stay blank.
            if (employeeMiniInfo.OutofattendanceMachine)
            {
                ViewBag.WorkingHourAttandance = dailyWorkingHours;
                ViewBag.acTimeIn = string.Empty;
                ViewBag.acTimeOut = string.Empty;
                employeeOverTimeMinutes = dailyWorkingHours;
            }
            else
            {
                string msgCompensationDependOn = string.Empty;
                string dependOnTimeFrom;
                string dependOnTimeTo;
                double workFromAttendance = 0;
                // WFStartPeriodTransaction is used only when attendance is the source, where it
                // goes to GetEmployeeWorkMinutes together with the request date.
                int startPeriodTransactionDays = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
                DateTime requestDate = compensationRequestModel.RequestDate;
                // DependOn selects the source of worked time: a mission permission on the request
                // date, or the attendance record. Both branches produce minutes plus the strings
                // shown as time in and time out.
                if (compensationRequestModel.DependOn == (byte)CompensationRequestDependOn.MissionPermissionTransaction)
                {
                    // When no mission permission exists this returns 0, so the view shows 00:00
                    // and receives the explanatory message.
                    workFromAttendance = GetEmployeeOverTimeMinutesFromMissionPermission(compensationRequestModel, out msgCompensationDependOn, out dependOnTimeFrom, out dependOnTimeTo);
                    TimeSpan dependOnTimeFromToSpan = TimeSpan.FromMinutes(workFromAttendance);
                    // The hh\:mm format prints only the hours component of the TimeSpan, so totals
                    // of a day or more lose the day part. For example, 1500 minutes, which is 1
                    // day and 1 hour, shows as 01:00.
                    string attendance = dependOnTimeFromToSpan.ToString(@"hh\:mm");
                    ViewBag.WorkingHourAttandance = attendance;
                    ViewBag.acTimeIn = dependOnTimeFrom;
                    ViewBag.acTimeOut = dependOnTimeTo;
                }
                else
                {
                    // Attendance minutes and the clock-in and clock-out strings come from
                    // GetEmployeeWorkMinutes for the request date and the configured start period.
                    EmployeeWorkMinuteDto empWorkMinutes = empRepository.GetEmployeeWorkMinutes(compensationRequestModel.EmployeeCode, requestDate, startPeriodTransactionDays);
                    workFromAttendance = empWorkMinutes.WorkMinutes;
                    dependOnTimeFrom = empWorkMinutes.AcTimeIn;
                    dependOnTimeTo = empWorkMinutes.AcTimeOut;
                    string attendance = TimeSpan.FromMinutes(workFromAttendance).ToString(@"hh\:mm");
                    ViewBag.WorkingHourAttandance = attendance;
                    ViewBag.acTimeIn = dependOnTimeFrom;
                    ViewBag.acTimeOut = dependOnTimeTo;
                }
                // msgCompensationDependOn stays empty unless the mission-permission branch found
                // no permission.
                ViewBag.msgCompensationDependOn = msgCompensationDependOn;
                // Minutes become hours here because CalcCompensationRequestFinal compares the
                // value with daily working hours; 600 attendance minutes become 10.0 hours.
                // Despite its name, the variable holds hours on both branches.
                employeeOverTimeMinutes = workFromAttendance / 60.0;
            }

            CompensationRequestFinalDayRestSignatureRepository repo = new CompensationRequestFinalDayRestSignatureRepository(ConnectionString, CurrentLanguage);
            // Once any signature on the request is done, the figures are frozen. The values saved
            // with that signature are shown instead of a new calculation from current data, and
            // only when none is done are the figures calculated here.
            bool CheckHaveAnySignatureDone = repo.CheckHaveAnySignatureDone(requestId);
            double? compensationDayAfterFactor=0;
            double? compensationBalanceAfter=0;
            double? compensationMoneyAfter=0;
            double? compensationOverTimeAfter=0;
            if (CheckHaveAnySignatureDone == false)
            {
               (compensationDayAfterFactor,compensationBalanceAfter, compensationMoneyAfter,compensationOverTimeAfter) = CalcCompensationRequestFinal(compensationRequestModel, employeeOverTimeMinutes, dailyWorkingHours);
                 
            }
            if (CheckHaveAnySignatureDone == true)
            {
                // GetCodeSignatureDone returns a long id, which is narrowed with a cast before
                // GetById takes it.
                long FinalSignatureidexistingID = repo.GetCodeSignatureDone(requestId);
                CompensationRequestFinalDayRestSignatureModel dto = repo.GetById((int)FinalSignatureidexistingID);
                compensationDayAfterFactor = dto.CompensationDayAfterFactor;
                compensationBalanceAfter = dto.CompensationBalanceAfterFactor;
                compensationMoneyAfter = dto.CompensationMoneyAfterFactor;
                compensationOverTimeAfter = dto.CompensationOverTimeAfterFactor;
            }
            // The view model carries the decrypted signature id, the request id and the four
            // figures resolved above.
            var compensationReques = new CompensationRequestFinalDayRestSignatureModel
            {
                CompensationRequestFinalDayRestSignatureId = id,
                CompensationRequestForADayOfRestId = requestId,
                CompensationDayAfterFactor = compensationDayAfterFactor,
                CompensationBalanceAfterFactor = compensationBalanceAfter,
                CompensationMoneyAfterFactor = compensationMoneyAfter,
                CompensationOverTimeAfterFactor= compensationOverTimeAfter
            };
            // The request type is fetched again here to expose the same two comment-mandatory
            // flags that Index sets, because this action renders its own view.
            RequestTypeModel requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            return View(compensationReques);
        }

        /// <summary>
        /// Returns the length of the employee's mission permission on the request date in minutes,
        /// or 0 with a message when no permission exists. The out strings hold the permission's
        /// start and end as TimeSpan text. They are captured before any next-day adjustment, so the
        /// display keeps the clock times.
        /// </summary>
        private double GetEmployeeOverTimeMinutesFromMissionPermission(CompensationRequestForADayOfRestModel compensationRequestModel, out string msgCompensationDependOn, out string dependOnTimeFrom, out string dependOnTimeTo)
        {
            double workFromAttendance = 0;
            msgCompensationDependOn = string.Empty;
            dependOnTimeFrom = string.Empty;
            dependOnTimeTo = string.Empty;
            var repo = new PermissionRequestRepository(ConnectionString, CurrentLanguage);
            PermissionRequestModel MissionPermission = repo.checkIfEmpHaveMissionPermissionsRequest(compensationRequestModel.EmployeeCode, compensationRequestModel.RequestDate);
            if (MissionPermission == null)
            {
                msgCompensationDependOn = CompensationRequestForADayOfRestRes.MsgEmpDontHaveMissionPermissionRequest;
            }
            else
            {
                dependOnTimeFrom = MissionPermission.TimeFrom.ToString();
                dependOnTimeTo = MissionPermission.TimeTo.ToString();
                // A permission that ends the next day gets 24 hours added to its end so the
                // subtraction stays positive. For example, 22:00 to 02:00 becomes 22:00 to 26:00,
                // giving 1560 − 1320 = 240 minutes. The end is rebuilt from hours and minutes
                // only, so any seconds are dropped, and the new value is written back onto the
                // permission object.
                if (MissionPermission.IsNextDay)
                {
                    TimeSpan missionPermissionTimeTo = new TimeSpan(0, MissionPermission.TimeTo.Hours + 24, MissionPermission.TimeTo.Minutes, 0);
                    MissionPermission.TimeTo = missionPermissionTimeTo;
                }
                workFromAttendance = MissionPermission.TimeTo.TotalMinutes - MissionPermission.TimeFrom.TotalMinutes;
            }
            return workFromAttendance;
        }

        /// <summary>
        /// Turns worked hours into the four compensation figures. The allowance type can replace
        /// the standard day length with its shift's working hours, and its WorkingHourExchangeCode
        /// then clamps the hours. The request's AllowanceType decides which figure is filled, using
        /// Factor, FactorTypeCode and BalanceFactor. Figures that no branch sets stay 0, so only
        /// the figures of the request's allowance type, plus overtime, can be non-zero.
        /// </summary>
        private (double? compensationDayAfterFactor,
            double? compensationBalanceAfter,
            double? compensationMoneyAfter,
            double? compensationOverTimeAfter)
            CalcCompensationRequestFinal(CompensationRequestForADayOfRestModel compensationRequestModel, double workFromAttendance, int dailyWorkingHours)
            {
            double? compensationDayAfterFactor = 0;
            double? compensationBalanceAfterFactor = 0;
            double? compensationMoneyAfterFactor = 0;
            double? compensationOverTimeAfterFactor = 0;
            var repo = new CompensationAllowanceTypeRepository(ConnectionString, CurrentLanguage);
            CompensationAllowanceTypesModel compensationAllowanceType = repo.GetById(compensationRequestModel.CompensationAllowanceTypeCode);
            double dailyWorkingHoursCalculated = dailyWorkingHours;
            var repoLookup = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage);
            // A positive ShiftCode replaces the configured day length with that shift's
            // WorkingHours. A shift without working hours yields 0, and the later divisions by the
            // day length then give infinity or NaN rather than an exception, because the
            // arithmetic is in double.
            if (compensationAllowanceType.ShiftCode.HasValue)
                if (compensationAllowanceType.ShiftCode.GetValueOrDefault() > 0)
                    dailyWorkingHoursCalculated = repoLookup.GetShiftType(compensationAllowanceType.ShiftCode.GetValueOrDefault()).WorkingHours.GetValueOrDefault();
            // The clamping rules are checked in order. Any exchange code other than AsRequested
            // caps hours at one day and moves the excess to overtime when the type deserves it;
            // with an 8-hour day and 10 worked hours, overtime is 2 and hours become 8. Below one
            // day, FullDay raises hours to a full day and FixedAllowance drops them to 0.
            // AsRequested, and worked time exactly equal to one day, leave hours unchanged.
            if (compensationAllowanceType.WorkingHourExchangeCode != (byte)WorkingHourExchange.AsRequested && workFromAttendance > dailyWorkingHoursCalculated)
            {
                if (compensationAllowanceType.DeserveOverTime)
                    compensationOverTimeAfterFactor = workFromAttendance - dailyWorkingHoursCalculated;
                workFromAttendance = dailyWorkingHoursCalculated;
            }
            else if (compensationAllowanceType.WorkingHourExchangeCode == (byte)WorkingHourExchange.FullDay && workFromAttendance < dailyWorkingHoursCalculated)
                workFromAttendance = dailyWorkingHoursCalculated;
            else if (compensationAllowanceType.WorkingHourExchangeCode == (byte)WorkingHourExchange.FixedAllowance && workFromAttendance < dailyWorkingHoursCalculated)
                workFromAttendance = 0;

            // A compensatory day off is worked hours as a share of a day times Factor, rounded to
            // two places. For example, 6 hours of an 8-hour day with Factor 2 gives 1.5 days.
            if (compensationRequestModel.AllowanceType == (byte)CompensationAllowanceTypes.CompensatoryDayOff)
            {
                compensationDayAfterFactor = Math.Round(workFromAttendance / dailyWorkingHoursCalculated * compensationRequestModel.Factor, 2);
            }
            // Allowance scales by FactorTypeCode: per hour multiplies hours by Factor, per minute
            // multiplies hours × 60 by Factor, and per day divides by the day length first. Any
            // other code takes Factor as a fixed amount. For example, 1.5 hours per minute at
            // Factor 0.5 gives 45. These results go into the day figure without rounding.
            if (compensationRequestModel.AllowanceType == (byte)CompensationAllowanceTypes.Allowance)
            {
                if (compensationRequestModel.FactorTypeCode == (int)FactorType.Hour)//Hour
                    compensationDayAfterFactor = workFromAttendance * compensationRequestModel.Factor;
                else if (compensationRequestModel.FactorTypeCode == (int)FactorType.Minute)//Minute
                    compensationDayAfterFactor = workFromAttendance * 60 * compensationRequestModel.Factor;
                else if (compensationRequestModel.FactorTypeCode == (int)FactorType.Day)//Day 
                    compensationDayAfterFactor = workFromAttendance / dailyWorkingHoursCalculated * compensationRequestModel.Factor;
                else//Fixed
                    compensationDayAfterFactor = compensationRequestModel.Factor;
            }
            // Monetary amounts use the same factor rules, rounded to two places except in the
            // fixed case. They also fill the balance figure as hours times BalanceFactor, which
            // counts as 0 when null. For example, 8 hours at Factor 20 per hour gives 160, and
            // BalanceFactor 0.5 gives a balance of 4.
            if (compensationRequestModel.AllowanceType == (byte)CompensationAllowanceTypes.MonetaryAmount)
            {
                if (compensationRequestModel.FactorTypeCode == (int)FactorType.Hour)//Hour
                    compensationMoneyAfterFactor = Math.Round(workFromAttendance * compensationRequestModel.Factor, 2);
                else if (compensationRequestModel.FactorTypeCode == (int)FactorType.Minute)//Minute
                    compensationMoneyAfterFactor = Math.Round(workFromAttendance * 60 * compensationRequestModel.Factor, 2);
                else if (compensationRequestModel.FactorTypeCode == (int)FactorType.Day)//Day 
                    compensationMoneyAfterFactor = Math.Round(workFromAttendance / dailyWorkingHoursCalculated * compensationRequestModel.Factor, 2);
                else//Fixed
                    compensationMoneyAfterFactor = compensationRequestModel.Factor;

                compensationBalanceAfterFactor = Math.Round(workFromAttendance * (double)compensationRequestModel.BalanceFactor.GetValueOrDefault(), 2);
            }
            return (compensationDayAfterFactor,
            compensationBalanceAfterFactor,
            compensationMoneyAfterFactor,
            compensationOverTimeAfterFactor);
        }

        /// <summary>
        /// Saves a batch of signatures posted as JSON through JsonFilter. Each row is validated,
        /// its figures are resolved, and it is written in its own transaction; a failing row
        /// records a message and the loop moves on, so rows do not depend on each other. The
        /// response Tuple's first item is false only when a single-row batch fails. Otherwise it is
        /// true, with a message that says whether some rows failed.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstCompensationRequestFinalModel", JsonDataType = typeof(List<CompensationRequestFinalDayRestSignatureModel>))]
        public ActionResult Save(List<CompensationRequestFinalDayRestSignatureModel> lstCompensationRequestFinalModel, bool fromSaveIndex)
        {
            if (!CheckAuthorization((int)VacationSystemUserAuthorities.CompensationRequestFinalDayRestSignatureSave))
                return View(UnAuthorized);

            // isValid turns true as soon as any row fails. errorMessage is reset at the top of
            // each row, so after the loop it holds the message of the last row processed.
            var isValid = false;
            string errorMessage = string.Empty;
            CompensationRequestFinalDayRestSignatureRepository repo = new CompensationRequestFinalDayRestSignatureRepository(ConnectionString, CurrentLanguage);
            CompensationRequestForADayOfRestRepository repoCompensationRequest = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage);
            int dailyWorkingHours = Convert.ToInt32(CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue);
            int startPeriodTransactionDays = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);

            RequestTypeModel requestType = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            // Rows that save successfully are queued here and handed to the Firebase and e-mail
            // senders only after the loop.
            List<CompensationRequestFinalDayRestSendMailThread> compensationRequestForADayOfRestSendMailLst = new List<CompensationRequestFinalDayRestSendMailThread>();

            // One client-local timestamp is taken for the whole batch, so every row in it gets the
            // same signature date and time.
            DateTime localDate = GetClientDateTime(DateTime.UtcNow);
            List<CompensationRequestFinalDayRestSignatureModel> oldFinalSignatures = new List<CompensationRequestFinalDayRestSignatureModel>();
            // With data auditing on, the signatures of every posted request are read before any
            // change, so LogDataLstSave can compare them with the saved state afterwards.
            if (AppSettings.AuditingDataEnabled)
            {
                oldFinalSignatures.AddRange(repo.GetAllFinalByRequestIdz(lstCompensationRequestFinalModel.Select(x => x.CompensationRequestForADayOfRestId).ToList()));
            }
            foreach (CompensationRequestFinalDayRestSignatureModel compensationRequestFinalModel in lstCompensationRequestFinalModel)
            {
                errorMessage = string.Empty;
                try
                {
                    // An Approved value of 0 is rejected with SelectAnotherOption without
                    // validation; any other value goes to ValidateSaveSignature.
                    if (compensationRequestFinalModel.Approved != 0)
                    {
                        bool isValidFinalSignature = false;
                        isValidFinalSignature = ValidateSaveSignature(compensationRequestFinalModel, ref errorMessage);
                        if (isValidFinalSignature)
                        {
                            double? compensationDayAfterFactor = 0;
                            double? compensationBalanceAfter = 0;
                            double? compensationMoneyAfter = 0;
                            double? compensationOverTimeAfter = 0;
                            bool CheckHaveAnySignatureDone = repo.CheckHaveAnySignatureDone((long)compensationRequestFinalModel.CompensationRequestForADayOfRestId);
                            // Figures are resolved in four cases. From the index with no signature
                            // done, they are recalculated as in the GET Save, without the display
                            // values. From the index with a signature done, the stored figures of
                            // that signature are copied. From the form with a signature done, the
                            // posted figures are kept but may not turn a positive day figure of
                            // the previous signature into 0. From the form with no signature done,
                            // the posted figures are saved as they are.
                            if (fromSaveIndex == true && CheckHaveAnySignatureDone == false)
                            {
                                CompensationRequestForADayOfRestModel compensationRequestModel = repoCompensationRequest.GetDetailsById(compensationRequestFinalModel.CompensationRequestForADayOfRestId);
                                EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                                EmployeeModel employeInfo = empRepository.GetEmployeeInfo(compensationRequestModel.EmployeeCode);
                                double employeeOverTimeMinutes;
                                // As in the GET Save, employees without clock data get one full
                                // day in hours, and everyone else gets the minutes from the chosen
                                // source divided by 60.
                                if (employeInfo.OutofattendanceMachine)
                                    employeeOverTimeMinutes = dailyWorkingHours;
                                else
                                {
                                    string dependOnTimeFrom;
                                    string dependOnTimeTo;
                                    double workFromAttendance = 0;
                                    DateTime requestDate = compensationRequestModel.RequestDate;
                                    if (compensationRequestModel.DependOn == (byte)CompensationRequestDependOn.MissionPermissionTransaction)
                                    {
                                        string msgCompensationDependOn = "";
                                        workFromAttendance = GetEmployeeOverTimeMinutesFromMissionPermission(compensationRequestModel, out msgCompensationDependOn, out dependOnTimeFrom, out dependOnTimeTo);
                                    }
                                    else
                                    {
                                        EmployeeWorkMinuteDto empWorkMinutes = empRepository.GetEmployeeWorkMinutes(compensationRequestModel.EmployeeCode, requestDate, startPeriodTransactionDays);
                                        workFromAttendance = empWorkMinutes.WorkMinutes;
                                        dependOnTimeFrom = empWorkMinutes.AcTimeIn;
                                        dependOnTimeTo = empWorkMinutes.AcTimeOut;
                                    }
                                    employeeOverTimeMinutes = workFromAttendance / 60.0;
                                }

                                (compensationDayAfterFactor, compensationBalanceAfter,
                                    compensationMoneyAfter,compensationOverTimeAfter) = CalcCompensationRequestFinal(compensationRequestModel, employeeOverTimeMinutes, dailyWorkingHours);

                                compensationRequestFinalModel.CompensationDayAfterFactor = compensationDayAfterFactor;
                                compensationRequestFinalModel.CompensationBalanceAfterFactor = compensationBalanceAfter;
                                compensationRequestFinalModel.CompensationMoneyAfterFactor = compensationMoneyAfter;
                                compensationRequestFinalModel.CompensationOverTimeAfterFactor = compensationOverTimeAfter;

                            }
                            else if (CheckHaveAnySignatureDone == true && fromSaveIndex == true)
                            {
                                long FinalSignatureidexistingID = repo.GetCodeSignatureDone((long)compensationRequestFinalModel.CompensationRequestForADayOfRestId);
                                CompensationRequestFinalDayRestSignatureModel compensationRequestFinalDayRestSignature = repo.GetById((int)FinalSignatureidexistingID);
                                compensationRequestFinalModel.CompensationDayAfterFactor = compensationRequestFinalDayRestSignature.CompensationDayAfterFactor;
                                compensationRequestFinalModel.CompensationBalanceAfterFactor = compensationRequestFinalDayRestSignature.CompensationBalanceAfterFactor;
                                compensationRequestFinalModel.CompensationMoneyAfterFactor = compensationRequestFinalDayRestSignature.CompensationMoneyAfterFactor;
                                compensationRequestFinalModel.CompensationOverTimeAfterFactor = compensationRequestFinalDayRestSignature.CompensationOverTimeAfterFactor;
                            }
                            else if (CheckHaveAnySignatureDone == true && fromSaveIndex == false)
                            {
                                // GetCompensationRequestFinalSignaturePrevious takes the current
                                // signature id; when it returns null, the posted figures pass
                                // unchecked.
                                CompensationRequestFinalDayRestSignatureModel LastSignature = repo.GetCompensationRequestFinalSignaturePrevious(compensationRequestFinalModel.CompensationRequestFinalDayRestSignatureId);

                                if (LastSignature != null)
                                {
                                    if (LastSignature.CompensationDayAfterFactor > 0)
                                    {
                                        // A zero day figure after a positive one is refused: the
                                        // row is flagged as failed and skipped before anything is
                                        // written.
                                        if (compensationRequestFinalModel.CompensationDayAfterFactor == 0)
                                        {
                                            isValid = true;
                                            errorMessage = CompensationRequestForADayOfRestRes.MsgCompensationDayAfterFactorValidation;
                                            continue;
                                        }
                                    }

                                }
                            }

                            // The signature is stamped with the batch time, its Hijri form from
                            // DateUtilities and the current user. Turn becomes 1, which
                            // ValidateSaveSignature treats as an action already taken, so the same
                            // signature cannot be saved twice.
                            compensationRequestFinalModel.SignatureDate = localDate;
                            compensationRequestFinalModel.SignatureTime = localDate.ToString(@"HH:mm:ss");
                            compensationRequestFinalModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(localDate);
                            compensationRequestFinalModel.UserId = CurrentUser.UserCode;
                            compensationRequestFinalModel.Turn = 1;
                            // The link is built before the transaction and travels with the queued
                            // item to the e-mail and mobile messages.
                            string signatureLink = GetSignatureLink(RequestTypeInt, compensationRequestFinalModel.CompensationRequestForADayOfRestId);
                            int nextUserId = 0;
                            long nextSignId = 0;
                            // Work enlisted in this scope commits only if Complete is called. When
                            // the row ends up invalid, leaving the using block without Complete
                            // rolls back the saved signature and the cost-center update.
                            using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
                            {

                                // SaveSignature returns the next signatory's user id and, through
                                // nextSignId, the next signature id; later code treats 0 as no
                                // next signatory. An OperationResult above 0 means the write
                                // succeeded, and only then is the request's cost center updated.
                                nextUserId = repo.SaveSignature(compensationRequestFinalModel, out nextSignId);
                                if (repo.OperationResult > 0)
                                {
                                    repo.UpdateCostCenterInRequest(compensationRequestFinalModel);
                                    isValidFinalSignature = true;
                                }
                                else
                                    isValidFinalSignature = false;
                                CompensationRequestForADayOfRestRepository compensationRequestRepo = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage);
                                CompensationRequestForADayOfRestModel compensationRequest = compensationRequestRepo.GetById(compensationRequestFinalModel.CompensationRequestForADayOfRestId);
                                TrackRepository trackRepository = new TrackRepository(ConnectionString, CurrentLanguage);
                                // A request without a final approval track code looks up track 0.
                                TrackModel track = trackRepository.GetById(compensationRequest.FinalApprovalTrackCode ?? 0);
                                var empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                                // When the request has reached final approval and e-mail is on,
                                // every user type listed on the track must resolve to an employee
                                // for this requester, unless the track allows skipping. A missing
                                // one invalidates the row, so its transaction is not completed.
                                // The list holds comma-separated integers; a non-numeric entry
                                // makes int.Parse throw, and the catch below turns that into a
                                // failed row.
                                if (compensationRequest.FinalApproval == 1 && requestType.SendEmailNotification)
                                {
                                    if (!string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
                                    {
                                        EmployeeModel employeeRequester = empRepository.GetEmployeeByUserType(0, (int)CEmployeeTypes.Employee, CurrentUser.UserCode);
                                        var userTypeLst = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                        foreach (var userTypeCode in userTypeLst)
                                        {
                                            if (empRepository.GetEmployeeByUserType(compensationRequest.EmployeeCode, userTypeCode) == null && !track.SkippSendEmailAfterTrack)
                                            {
                                                errorMessage = WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                                                isValidFinalSignature = false;
                                            }
                                        }
                                    }
                                }
                                if (isValidFinalSignature)
                                {
                                    if (isValidFinalSignature)
                                    {
                                        // The step number of the next signature is stored with the
                                        // queued item for the mobile notification payload.
                                        int stepNumber = repo.GetSignatureStepNumber(nextSignId);
                                        compensationRequestForADayOfRestSendMailLst.Add(new CompensationRequestFinalDayRestSendMailThread
                                        {
                                            CompensationRequestForADayOfRest = compensationRequest,
                                            RequestSignatureModel = compensationRequestFinalModel,
                                            NextUserId = nextUserId,
                                            NextSignId = nextSignId,
                                            StepNumber = stepNumber,
                                            SignatureLink = signatureLink,
                                        });
                                    }
                                    // Complete is reached only for valid rows, the same place
                                    // where the item is queued, so rolled-back rows produce no
                                    // notifications.
                                    transaction.Complete();
                                }
                            }
                        }
                        // Any row that failed validation or saving marks the batch as having
                        // errors.
                        if (!isValidFinalSignature)
                            isValid = true;
                    }
                    else
                    {
                        isValid = true;
                        errorMessage = ValidationMessageRes.SelectAnotherOption;
                    }
                }
                catch (Exception ex)
                {
                    // An exception in one row is logged and only marks the batch as having errors;
                    // the loop continues with the next row.
                    isValid = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.TransactionSave, "Save Compensation Request  Final Signature Error");
                }
            }

            // A single-row batch that failed returns false with its message, or SaveFailed when
            // the row produced none, and skips notifications, audit logging and the hub call.
            if (isValid && lstCompensationRequestFinalModel.Count == 1)
                return Json(new Tuple<bool, string>(false, !string.IsNullOrEmpty(errorMessage) ? errorMessage : ValidationMessageRes.SaveFailed));

            // Notifications go out for all queued rows even when other rows failed. Both senders
            // start background threads and return at once.
            if (requestType.IsMobile)
                SendFirebaseNotification(compensationRequestForADayOfRestSendMailLst);
            if (requestType.SendEmailNotification)
                SendMailInThread(compensationRequestForADayOfRestSendMailLst);

            if (AppSettings.AuditingDataEnabled)
                LogDataLstSave(oldFinalSignatures);

            // StartWorkFlowHub runs with this controller's request type after every batch that
            // gets past the single-row failure return.
            StartWorkFlowHub(RequestTypeEnum);
            if (isValid)
                return Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));
            return Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
        }
        /// <summary>
        /// Checks the comment rules for the chosen action first, then the state of the stored
        /// signature. Refused and Approved need a comment only when the request type says so,
        /// Inverse always needs one, and Pending is never accepted. The stored signature must have
        /// a Turn other than 1 and 2 and must belong to the current user. The first failing check
        /// sets errorMessage and returns false.
        /// </summary>
        private bool ValidateSaveSignature(CompensationRequestFinalDayRestSignatureModel dto, ref string errorMessage)
        {
            if (dto.Approved == (byte)SignatureApprovedOptions.Refused && string.IsNullOrEmpty(dto.SignatureComment) &&
                    new RequestTypeRepository(ConnectionString, CurrentLanguage).CheckSignatureRefusedComentMandatory(RequestTypeInt))
            {
                errorMessage = WFCommonRes.MsgSignatureRefusedComentMandatory;
                return false;
            }
            else if (dto.Approved == (byte)SignatureApprovedOptions.Approved)
            {
                if (string.IsNullOrEmpty(dto.SignatureComment))
                {
                    if (new RequestTypeRepository(ConnectionString, CurrentLanguage).CheckSignatureApprovedComentMandatory(RequestTypeInt))
                    {
                        errorMessage = WFCommonRes.MsgSignatureApprovedComentMandatory;
                        return false;
                    }
                }
            }
            else if (dto.Approved == (byte)SignatureApprovedOptions.Inverse && string.IsNullOrEmpty(dto.SignatureComment))
            {
                errorMessage = WFCommonRes.SignatureCommentInverseRequired; return false;
            }
            else if (dto.Approved == (byte)SignatureApprovedOptions.Pending)
            {
                errorMessage = WFCommonRes.ApprovedActionCantBePending; return false;
            }
            // The stored record is checked, not the posted one, so the posted Turn and UserId do
            // not affect the decision.
            CompensationRequestFinalDayRestSignatureRepository repo = new CompensationRequestFinalDayRestSignatureRepository(ConnectionString, CurrentLanguage);
            CompensationRequestFinalDayRestSignatureModel sign = repo.GetById(dto.CompensationRequestFinalDayRestSignatureId);
            if (sign.Turn == 1)
            {
                errorMessage = WFCommonRes.SignatureActionTaken; return false;
            }
            else if (sign.Turn == 2)
            {
                errorMessage = WFCommonRes.SignatureNotPendingYourTurn; return false;
            }
            else if (sign.UserId != CurrentUser.UserCode)
            {
                errorMessage = WFCommonRes.SignatureNotPendingInThisUser; return false;
            }
            return true;
        }


        /// <summary>
        /// Sends all e-mails for the saved rows on one background thread, using values captured
        /// into dataThread on the request thread before it starts. For each row, mail goes to the
        /// track's after-approval user types and its fixed address once final approval is reached,
        /// and to the employee. The next signatory, when there is one, also gets mail. After an
        /// approval or a refusal, the person who added the request is mailed unless that is the
        /// employee's own user. Department approval adds a workflow notification.
        /// </summary>
        private void SendMailInThread(List<CompensationRequestFinalDayRestSendMailThread> compensationRequestSendMailLst)
        {
            var dataThread = GetSendEmailDataThread();
            // An exception anywhere in the thread stops the remaining rows and is logged with the
            // captured connection data.
            Thread thread = new Thread(o =>
            {
                try
                {
                    EmployeeRepository empRepo = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    EmailTemplateRepository emailTemplateRepo = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    TrackRepository trackRepository = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    // The signer is looked up once for the whole list, since the same user signed
                    // every row.
                    EmployeeModel employeeRequester = empRepo.GetEmployeeByUserType(0, (int)CEmployeeTypes.Employee, dataThread.UserCode);
                    foreach (CompensationRequestFinalDayRestSendMailThread compensationRequestSendMail in compensationRequestSendMailLst)
                    {
                        CompensationRequestForADayOfRestModel compensationRequest = compensationRequestSendMail.CompensationRequestForADayOfRest;
                        CompensationRequestFinalDayRestSignatureModel compensationRequestSignature = compensationRequestSendMail.RequestSignatureModel;
                        string signatureLink = compensationRequestSendMail.SignatureLink;
                        int employeeCode = compensationRequest.EmployeeCode;
                        int trackId = compensationRequest.FinalApprovalTrackCode ?? 0;
                        string compensationRequestDate = compensationRequest.RequestDate.ToString("yyyy-MM-dd");
                        int recordAddBy = compensationRequest.RecordAddBy;
                        /***users after track***/
                        if (compensationRequest.FinalApproval == 1)
                        {
                            TrackModel track = trackRepository.GetById(trackId);
                            // Each listed user type is resolved against the request's employee,
                            // and types with no matching employee are skipped.
                            if (!string.IsNullOrEmpty((track.SendEmailAfterTrackToUserTypes)))
                            {
                                var userTypeLst = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                                foreach (var userTypeCode in userTypeLst)
                                {
                                    EmployeeModel employeeUserType = empRepo.GetEmployeeByUserType(employeeCode, userTypeCode);
                                    if (employeeUserType != null)
                                    {
                                        // The track's own template code replaces the default
                                        // template for these recipients.
                                        EmailTemplateModel emailTemplate = MailBody(signatureLink, employeeCode, compensationRequestSignature.Approved, employeeRequester, compensationRequestDate, employeeUserType, empRepo, emailTemplateRepo, track.EmailUserTypeAfterTrackTemplateCode);
                                        SendMail(employeeUserType, emailTemplate, compensationRequest.TrackCode, compensationRequest.CompensationRequestForADayOfRestId.GetValueOrDefault(), dataThread);
                                    }
                                }
                            }
                            // SendEmailAfterTrack holds an address, so a bare EmployeeModel
                            // carrying only that e-mail becomes the recipient, and no receiver
                            // name is passed to the template.
                            if (!string.IsNullOrEmpty(track.SendEmailAfterTrack))
                            {
                                EmployeeModel emp = new EmployeeModel();
                                EmailTemplateModel emailTemplate = MailBody(signatureLink, employeeCode, compensationRequestSignature.Approved, employeeRequester, compensationRequestDate, null, empRepo, emailTemplateRepo);
                                emp.EMail = track.SendEmailAfterTrack;
                                SendMail(emp, emailTemplate, compensationRequest.TrackCode, compensationRequestSignature.CompensationRequestForADayOfRestId, dataThread);
                            }
                        }
                        /***users after track***/
                        EmployeeModel employeeRecordAdd = empRepo.GetEmployeeByUserType(0, (int)CEmployeeTypes.Employee, recordAddBy);
                        // userIdRecordAdd is the user id of the request's employee. Comparing it
                        // with recordAddBy below avoids mailing an employee again about a request
                        // they filed themselves.
                        int? userIdRecordAdd = empRepo.GetUserIdByEmployeeCode(employeeCode);
                        EmployeeModel employee = empRepo.GetEmpMiniInfo(employeeCode);
                        EmailTemplateModel emailTemplateHR = MailBody(signatureLink, employeeCode, compensationRequestSignature.Approved, employeeRequester, compensationRequestDate, employee, empRepo, emailTemplateRepo);
                        SendMail(employee, emailTemplateHR, trackId, compensationRequestSignature.CompensationRequestForADayOfRestId, dataThread);
                        /***Send email to next signatory***/
                        if (compensationRequestSendMail.NextUserId != 0)
                        {
                            EmployeeModel nextEmp = empRepo.GetEmployeeByUserType(0, (int)CEmployeeTypes.Employee, compensationRequestSendMail.NextUserId);
                            // The next signatory's mail passes 0 where the other calls pass the
                            // signature's Approved value, and MailBody uses that value to choose
                            // the template.
                            EmailTemplateModel emailTemplate = MailBody(signatureLink, employeeCode, 0, employeeRequester, compensationRequestDate, nextEmp, empRepo, emailTemplateRepo);
                            SendMail(nextEmp, emailTemplate, trackId, compensationRequestSignature.CompensationRequestForADayOfRestId, dataThread);
                        }
                        /***Send email to next signatory***/
                        if (compensationRequestSignature.Approved == (byte)SignatureApprovedOptions.Refused)
                        {
                            if (!userIdRecordAdd.HasValue || recordAddBy != userIdRecordAdd)
                            {
                                EmailTemplateModel emailTemplateRequesterRefused = MailBody(signatureLink, employeeCode, compensationRequestSignature.Approved, employeeRequester, compensationRequestDate, employeeRecordAdd, empRepo, emailTemplateRepo);
                                SendMail(employeeRecordAdd, emailTemplateRequesterRefused, trackId, compensationRequestSignature.CompensationRequestForADayOfRestId, dataThread);
                            }
                        }
                        if (compensationRequestSignature.Approved == (byte)SignatureApprovedOptions.Approved)
                        {
                            if (!userIdRecordAdd.HasValue || recordAddBy != userIdRecordAdd)
                            {
                                EmailTemplateModel emailTemplateRequesterApproved = MailBody(signatureLink, employeeCode, compensationRequestSignature.Approved, employeeRequester, compensationRequestDate, employeeRecordAdd, empRepo, emailTemplateRepo);
                                SendMail(employeeRecordAdd, emailTemplateRequesterApproved, trackId, compensationRequestSignature.CompensationRequestForADayOfRestId, dataThread);
                            }
                        }
                        /*Send Notification Email For Departments*/
                        if (compensationRequest.DepartmentApproval == (byte)CDepartmentApproval.AfterTrack || compensationRequest.DepartmentApproval == (byte)CDepartmentApproval.BeforeTrack)
                        {
                            if (dataThread.UserCode > 0)
                            {
                                EmailTemplateModel emailTemplateNotification = MailBody(signatureLink, compensationRequest.EmployeeCode, compensationRequestSignature.Approved, employeeRequester, compensationRequestDate, employeeRecordAdd, empRepo, emailTemplateRepo);
                                SendWorkFlowNotificationToUser(GetClientDateTime(DateTime.UtcNow), (int)compensationRequest.CompensationRequestForADayOfRestId, emailTemplateNotification, employee.UserId, dataThread);
                            }
                        }
                        /*Send Notification Email For Departments*/
                    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.TransactionSave, "Error in Send Mail Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            {
                // A background thread does not keep the process alive, and the request returns
                // without waiting for it.
                IsBackground = true
            };

            thread.Start();
        }

        /// <summary>
        /// Writes audit entries on a background thread. For every request in the pre-save snapshot,
        /// it reads the signatures again and pairs each current one with its old copy by signature
        /// id. When the request has a non-zero final approval value, it adds a second entry for the
        /// request itself.
        /// </summary>
        private void LogDataLstSave(List<CompensationRequestFinalDayRestSignatureModel> oldFinalSignatures)
        {
            LogDataThread logDataThread = GetLogDataThread();
            // The repositories and the id list are created on the request thread and captured by
            // the lambda.
            var requestRepo = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage);
            var finalRepository = new CompensationRequestFinalDayRestSignatureRepository(ConnectionString, CurrentLanguage);
            var CompensationRequestForADayofRestIdLst = oldFinalSignatures.Select(x => x.CompensationRequestForADayOfRestId).Distinct().ToList();
            Thread thread = new Thread(t =>
            {
                try
                {
                    var requests = requestRepo.GetRequestWithSignByRequestIdz(CompensationRequestForADayofRestIdLst);
                    var newFinalSignatures = finalRepository.GetAllFinalByRequestIdz(CompensationRequestForADayofRestIdLst);

                    List<LoggingModel> oldEntites = new List<LoggingModel>();

                    foreach (var compensationRequestForADayOfRestId in CompensationRequestForADayofRestIdLst)
                    {
                        var req = requests.FirstOrDefault(p => p.CompensationRequestForADayOfRestId == compensationRequestForADayOfRestId);

                        foreach (var newEntity in newFinalSignatures.Where(p => p.CompensationRequestForADayOfRestId == compensationRequestForADayOfRestId).ToList())
                        {
                            // Single needs exactly one old copy for each current signature;
                            // otherwise it throws, and the catch logs the error instead of writing
                            // audit entries.
                            var oldEntity = oldFinalSignatures.Single(p => p.CompensationRequestFinalDayRestSignatureId == newEntity.CompensationRequestFinalDayRestSignatureId);
                            oldEntites.Add(new LoggingModel
                            {
                                Remarks = "Updating Compensation Request Final Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الموافقة النهائية للتعويض عن يوم",
                                AuditType = AuditTypes.Update,
                                OldEntity = oldEntity,
                                NewEntity = newEntity
                            });
                        }

                        if (req.FinalApproval != 0)
                            oldEntites.Add(new LoggingModel
                            {
                                Remarks = "Updating Compensation Request Final Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الموافقة النهائية للتعويض عن يوم",
                                AuditType = AuditTypes.Update,
                                OldEntity = new CompensationRequestForADayOfRestModel { CompensationRequestForADayOfRestId = compensationRequestForADayOfRestId, DepartmentApproval = (byte)CDepartmentApproval.Non },
                                NewEntity = new CompensationRequestForADayOfRestModel { CompensationRequestForADayOfRestId = compensationRequestForADayOfRestId, DepartmentApproval = req.FinalApproval }
                            });
                    }

                    // Nothing is logged when no entry was built.
                    if (oldEntites.Count > 0)
                        this.LogAsyncThread(logDataThread.HttpContext, logDataThread.UserCode, SystemMenus.CompensationRequestFinalSignature, oldEntites,
                            logDataThread.ConnectionString, logDataThread.LoggingConnectionString, logDataThread.AppConnectionString, logDataThread.BranchId);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.TransactionSave, "Log Data Error From Menu:CompensationRequestFinalSignature",
                                    logDataThread.AppConnectionString, logDataThread.BranchId, logDataThread.UserCode);
                }
            })
            {
                IsBackground = true
            };

            thread.Start();
        }

        /// <summary>
        /// Wraps one recipient in a list for SendMailWithEmbeddedImagesAsync, passing null in the
        /// two positions after the list and forwarding the thread snapshot when one is given.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long compensationRequestForADayOfRestId, SendEmailDataThread dataThread = null)
        {
            List<EmployeeModel> lstEmployees = new List<EmployeeModel>() { employee };
            SendMailWithEmbeddedImagesAsync(RequestTypeEnum, trackId, lstEmployees, null, null, emailTemplate.Subject, emailTemplate.Body, compensationRequestForADayOfRestId, dataThread);
        }

        /// <summary>
        /// Builds the subject and body for one recipient. The template code depends on whether
        /// empType equals CEmployeeTypes.Regular or PartTime, and any other value selects the
        /// work-days-only template. The lookup also uses the employee's level code, or 0 when it is
        /// null. A given afterTrackEmailTemplateCode replaces that template outright, and the body
        /// is rendered as a Razor template over the fields from GetTemplateFields.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, int employeeCode, byte empType, EmployeeModel signatoryEmployee, string compensationRequestDate, EmployeeModel receiverUser,
            EmployeeRepository empRepository, EmailTemplateRepository emailTemplateRepo, int? afterTrackEmailTemplateCode = null)
        {
            var emp = empRepository.GetEmpInfoForEmailTemplate(employeeCode);
            var code = empType == (byte)CEmployeeTypes.Regular ? EmailTemplateCodes.WFCompensationRequestFinalSignatureRegular :
                empType == (byte)CEmployeeTypes.PartTime ? EmailTemplateCodes.WFCompensationRequestFinalSignaturePartTime : EmailTemplateCodes.WFCompensationRequestFinalSignatureWorkDaysOnly;
            var emailTemplate = emailTemplateRepo.GetEmailTemplate((int)code, emp.LevelCode.GetValueOrDefault());
            if (afterTrackEmailTemplateCode != null)
                emailTemplate = emailTemplateRepo.GetById(afterTrackEmailTemplateCode ?? 0);
            CompensationRequestDayFields model = GetTemplateFields(signatureLink, signatoryEmployee, compensationRequestDate, receiverUser, emp);

            emailTemplate.Body = emailTemplate.Body.RazorParse(model);
            // SubjectAppendCode appends the employee's Arabic or English name after a space. Any
            // other code still appends the space with an empty string, so "Request" becomes
            // "Request ".
            if (emailTemplate.SubjectAppendCode != null)
            {
                string subjectAppendString = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode)
                {
                    case SubjectAppendItems.ArabicEmployee:
                        subjectAppendString = emp.Arabic_Name;
                        break;
                    case SubjectAppendItems.EnglishEmployee:
                        subjectAppendString = emp.English_Name;
                        break;
                    default:
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + subjectAppendString;
            }
            return emailTemplate;
        }

        /// <summary>
        /// Loads the request details by id and returns a partial view for AJAX calls, so the result
        /// can be embedded in another page or rendered on its own.
        /// </summary>
        public ActionResult Details(long id)
        {
            var compensationRequestModel = new CompensationRequestForADayOfRestRepository(ConnectionString, CurrentLanguage).GetDetailsById(id);
            if (Request.IsAjaxRequest())
                return PartialView(compensationRequestModel);
            else
                return View(compensationRequestModel);
        }

        /// <summary>
        /// Sends mobile push notifications for the queued rows on a background thread. One
        /// FirebaseNotificationCommenModel is created with the connection data and current user,
        /// then overwritten field by field for each row, so the calls in the loop must stay
        /// sequential. With no next signatory, the employee is told the request is done; otherwise
        /// the user gets an approval or refusal template. Any other Approved value is skipped.
        /// </summary>
        private void SendFirebaseNotification(List<CompensationRequestFinalDayRestSendMailThread> compensationRequestForADayOfRestSendMail)
        {
            var firebaseNotification = new FirebaseNotificationCommenModel
            {
                RequestType = RequestTypeInt,
                ConnectionString = ConnectionString,
                CurrentLanguage = CurrentLanguage,
                CurrentUserCode = CurrentUser.UserCode,
            };
            var dataThread = GetSendEmailDataThread();
            Thread thread = new Thread(t =>
            {
                try
                {
                int commonNotificationCode = 0;
                foreach (var compensationRequestSendMail in compensationRequestForADayOfRestSendMail)
                {
                    firebaseNotification.NextUserId = compensationRequestSendMail.NextUserId;
                    firebaseNotification.AddBy = compensationRequestSendMail.CompensationRequestForADayOfRest.RecordAddBy;
                    firebaseNotification.EmployeeCode = compensationRequestSendMail.CompensationRequestForADayOfRest.EmployeeCode;
                    firebaseNotification.RequestDate = compensationRequestSendMail.CompensationRequestForADayOfRest.RequestDate;
                    firebaseNotification.TrackCode = compensationRequestSendMail.CompensationRequestForADayOfRest.FinalApprovalTrackCode.GetValueOrDefault();
                    firebaseNotification.NotificationTemplateCode = commonNotificationCode = 0;
                    if (compensationRequestSendMail.NextUserId == 0)//Employee Notification
                        firebaseNotification.NotificationTemplateCode = commonNotificationCode = (int)MobileNotificationTemplateCodes.CompensationRequestFinalSignatureNotification_Employee_Request_Done;
                    else if (compensationRequestSendMail.RequestSignatureModel.Approved == (byte)SignatureApprovedOptions.Approved)
                        firebaseNotification.NotificationTemplateCode = commonNotificationCode = (int)MobileNotificationTemplateCodes.CompensationRequestFinalSignatureNotification_User_Approved;
                    else if (compensationRequestSendMail.RequestSignatureModel.Approved == (byte)SignatureApprovedOptions.Refused)
                        firebaseNotification.NotificationTemplateCode = commonNotificationCode = (int)MobileNotificationTemplateCodes.CompensationRequestFinalSignatureNotification_User_Refused;
                    // commonNotificationCode mirrors the template chosen in this iteration, and 0
                    // means no rule matched.
                    if (commonNotificationCode == 0)
                        continue;

                    // The payload reports Pending while a next signatory exists and the saved
                    // Approved value otherwise, along with the next signature id and its step
                    // number.
                    firebaseNotification.FirebaseRequestDataModel = new FirebaseRequestDataModel
                    {

                        RequestId = compensationRequestSendMail.CompensationRequestForADayOfRest.CompensationRequestForADayOfRestId.GetValueOrDefault(),
                        SignatureId = compensationRequestSendMail.NextSignId,
                        StepNumber = compensationRequestSendMail.StepNumber,
                        RequestStatus = compensationRequestSendMail.NextUserId > 0 ? (byte)SignatureApprovedOptions.Pending : compensationRequestSendMail.RequestSignatureModel.Approved,
                        RequestType = RequestTypeInt
                    };
                    // SignatureLink must be set before the next call, because
                    // GetNotificationFieldForRequest reads the link from firebaseNotification
                    // rather than from its own signatureLink parameter.
                    firebaseNotification.SignatureLink = compensationRequestSendMail.SignatureLink;
                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(compensationRequestSendMail.SignatureLink, compensationRequestSendMail.CompensationRequestForADayOfRest, firebaseNotification);
                    SendFirebaseNotificationSig(firebaseNotification);
                }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.TransactionSave, "Error in Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }
            })
            {
                IsBackground = true
            };
            thread.Start();
        }

        /// <summary>
        /// Renders the English and Arabic bodies of the mobile template chosen by
        /// NotificationTemplateCode and the request type. The receiver is the next signatory when
        /// NextUserId is set and the request's employee otherwise; the signer is the current user
        /// stored in the notification model.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(string signatureLink, CompensationRequestForADayOfRestModel compensationRequestForADayOfRest, FirebaseNotificationCommenModel firebaseNotification)
        {
            var empRepo = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            EmployeeModel empModel = empRepo.GetEmpInfoForEmailTemplate(compensationRequestForADayOfRest.EmployeeCode);
            EmployeeModel employeeRequester = empRepo.GetEmployeeByUserType(0, (int)CEmployeeTypes.Employee, firebaseNotification.CurrentUserCode);
            var emp = empRepo.GetEmpMiniInfo(compensationRequestForADayOfRest.EmployeeCode);
            var mobileNotificationRepo = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            MobileNotificationTemplateModel mobileNotificationTemplate = mobileNotificationRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);
            var employeeReceiver = firebaseNotification.NextUserId != 0 ? empRepo.GetEmployeeByUserType(0, (int)CEmployeeTypes.Employee, firebaseNotification.NextUserId) : empModel;
            string compensationRequestDate = compensationRequestForADayOfRest.RequestDate.ToString("yyyy-MM-dd");
            CompensationRequestDayFields model = GetTemplateFields(firebaseNotification.SignatureLink, employeeRequester, compensationRequestDate, employeeReceiver, empModel);
            mobileNotificationTemplate.Body = mobileNotificationTemplate.Body.RazorParse(model);
            mobileNotificationTemplate.Arabic_Body = mobileNotificationTemplate.Arabic_Body.RazorParse(model);
            return mobileNotificationTemplate;
        }

        /// <summary>
        /// Maps the employees and strings to the fields the Razor templates use. The request's
        /// employee must be non-null, while a null signatory or receiver becomes empty names.
        /// </summary>
        private static CompensationRequestDayFields GetTemplateFields(string signatureLink, EmployeeModel signatoryEmployee, string compensationRequestDate, EmployeeModel receiverUser, EmployeeModel employee)
        {
            return new CompensationRequestDayFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,

                RequestDate = compensationRequestDate,
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,
                SignatureLink = signatureLink,
            };
        }
    }


}
