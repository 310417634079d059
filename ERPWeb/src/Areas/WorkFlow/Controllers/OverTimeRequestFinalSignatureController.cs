/*
 * Runs the final-approval signature step for overtime requests. It lists the current user's
 * pending final signatures and works out each request's actual overtime minutes from attendance,
 * shift and the vacation or permission the overtime depends on. It shows a signing form and saves
 * a batch of signatures, each inside its own transaction. The same calculation appears in three
 * places: the report grid, the GET form and the POST save. All three use
 * CakOverTimeMorningAndEvening and CheckOverTimeDependOn. After a save, every row that committed
 * is collected into one list, which then feeds the mobile push, email and audit threads and a
 * final hub refresh, in that order.
 */
using System;
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.WebModels;
using BLL.WorkFlow;
using BLL.Personal;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using Models.Personal;
using BLL.AdminComm;
using Models.Base;
using Models.Base.Resources;
using Models.AdminComm;
using Row = Telerik.Reporting.TableGroupRow;
using System.Transactions;
using System.Net.Http;
using System.Net.Http.Headers;

using Models.Common;
using BLL.Common;
using NodaTime;
using TrackModel = Models.WorkFlow.TrackModel;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Controller for the final-signature step. Every action builds its own repositories from
    /// ConnectionString and CurrentLanguage, so no data is cached between requests except the grid
    /// list kept in TempData.
    /// </summary>
    public class OverTimeRequestFinalSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// The request type shared by the request-type lookups, mail sending, signature links and
        /// the workflow hub refresh; the int form is used where repositories expect a numeric id.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.Overtime_Final_Approval;
        private const int RequestTypeInt = (int)RequestType.Overtime_Final_Approval;

        // GET: WorkFlow/OverTimeRequestFinalSignature

        [Audit]
        public ActionResult Index(int? requestId)
        {
            // Index only needs the add permission; without it the unauthorized view is returned
            // and no settings are loaded.
            if (!CheckAuthorization((int)UserAuthorization.OverTimeRequestFinalSignature_Add))
            {
                return View(UnAuthorized);
            }
            // These request-type flags tell the page whether a comment is required when refusing
            // or approving; the POST validation checks the same settings again on the server.
            RequestTypeModel requestModel = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = requestModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestModel.SignatureApprovedCommentMandatory;

            // Convert.ToBoolean on the config text accepts only "True" or "False" (any case), so a
            // different stored value throws here.
            var working_By_Allowance_Type_Money_And_Balance = System.Convert.ToBoolean(CommonHelper.GetConfigParameter("WF_WorkingByAllowanceTypeMoneyAndBalance").ConfigValue);
            ViewBag.OvertimeEffect = CommonHelper.GetOverTimeAllowanceType(working_By_Allowance_Type_Money_And_Balance);

            // The request id is passed to the view only when the page is opened for one specific
            // request.
            if (requestId != null)
            {
                ViewBag.RequestId = requestId;
            }

            return View();
        }

        /// <summary>
        /// Serves the grid of final signatures waiting for the current user. The database is
        /// queried only on page 1 or on an explicit search. Other pages are cut from the list
        /// stored in TempData, so paging after the first page needs an earlier page-1 or search
        /// call in the same session.
        /// </summary>
        public ActionResult OverTimeRequestFinal_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            if (request.Page == 1 || isSearch == true)
            {
                // The user filter is always forced to the signed-in user, whatever the client
                // sent, so each user only sees rows assigned to them.
                searchModel.SrchUserId = CurrentUser.UserCode;
                OverTimeRequestFinalSignatureRepository overtimeSignatureRepo = new OverTimeRequestFinalSignatureRepository(ConnectionString, CurrentLanguage);

                TempData["OverTimeRequestFinalSignatures"] = overtimeSignatureRepo.GetOverTimeRequestFinalsByUser(searchModel);
            }

            // Peek reads the cached list without marking it for removal, so it stays available for
            // the next page request.
            var overTimeRequestFinalSignatures = TempData.Peek("OverTimeRequestFinalSignatures") as List<OverTimeRequestFinalSignatureModel>;

            return Json(overTimeRequestFinalSignatures.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Shows the overtime calculation report page; it needs the workflow-reports permission,
        /// not the final-signature permissions.
        /// </summary>
        public ActionResult CalculateEmployeesOvertime()
        {
            if (!CheckAuthorization((int)UserAuthorization.WfReports))
            {
                return View(UnAuthorized);
            }
            var working_By_Allowance_Type_Money_And_Balance = System.Convert.ToBoolean(CommonHelper.GetConfigParameter("WF_WorkingByAllowanceTypeMoneyAndBalance").ConfigValue);
            ViewBag.AllowanceType = CommonHelper.GetOverTimeAllowanceType(working_By_Allowance_Type_Money_And_Balance);

            return View();
        }

        /// <summary>
        /// Builds the calculation report with no caching. For each request it loads attendance, may
        /// re-derive the overtime type, and works out the shift window. It splits morning and
        /// evening minutes, applies any vacation or permission dependency, and caps minutes at the
        /// requested amount. Finally, values already saved by an earlier signer take priority.
        /// </summary>
        public ActionResult CalculateEmployeesOvertimeFinal_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            OverTimeRequestFinalSignatureRepository overtimeSignatureRepo = new OverTimeRequestFinalSignatureRepository(ConnectionString, CurrentLanguage);

            List<OverTimeRequestCalculateEmpOvertimeView> CalculateEmployeesOvertimeFinal = overtimeSignatureRepo.GetOverTimeCalculateEmployeesOvertime(searchModel);

            // Both settings are read once per call. StartPeriodTransaction is passed to the
            // attendance lookup. The attendance-only flag switches actual minutes from "smaller of
            // attendance and requested" to "attendance as is".
            int StartPeriodTransaction = System.Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            bool calculate_Overtime_From_TimeAttandance_Only = System.Convert.ToBoolean(CommonHelper.GetConfigParameter("WFOvertimeFinalFromTimeAttandanceOnly").ConfigValue);

            OvertimeTypeRepository overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
            OverTimeRequestRepository overtimeRepo = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);

            EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);

            foreach (var overtimeRequest in CalculateEmployeesOvertimeFinal)
            {
                var requestDate = overtimeRequest.RequestDate;
                double attendanceOverMinutesEvening = 0;
                double attendanceOverMinutesMorning = 0;
                double overMinutesEvening = 0;
                double overMinutesMorning = 0;

                // The attendance record supplies the worked overtime window as "HH:mm" strings,
                // the shift code, the actual clock-in time and the attendance over-minutes.
                EmployeeOverTimeAttandace attendanceOverTimeMinutes = empRepository.GetEmployeeOverTimeMinutes(overtimeRequest.EmployeeId, requestDate, StartPeriodTransaction);
                String overTimeTo = attendanceOverTimeMinutes.overTimeTo;
                String overTimeFrom = attendanceOverTimeMinutes.overTimeFrom;

                var shiftCode = attendanceOverTimeMinutes.ShiftCode;

                var attendanceOverMinutes = attendanceOverTimeMinutes.overMinutes;

                // In attendance-only mode with a full window, the overtime type is looked up again
                // from the attended times, so a row can show a different type than the request.
                // For example, "17:30" is parsed to 17h30m; any seconds part is ignored.
                if (calculate_Overtime_From_TimeAttandance_Only && !string.IsNullOrEmpty(overTimeFrom) && !string.IsNullOrEmpty(overTimeTo))
                {
                    var attenderFromTime = overTimeFrom.Split(':');
                    TimeSpan attenderFrom = new TimeSpan(Convert.ToInt32(attenderFromTime[0]), Convert.ToInt32(attenderFromTime[1]), 0);

                    var attenderToTime = overTimeTo.Split(':');
                    TimeSpan attenderTo = new TimeSpan(Convert.ToInt32(attenderToTime[0]), Convert.ToInt32(attenderToTime[1]), 0);

                    OvertimeTypeModel oTypeModel = overtimeTypeRepository.GetOverTimeFactor(overtimeRequest.EmployeeId, overtimeRequest.RequestDate, attenderFrom, attenderTo);

                    overtimeRequest.OvertimeTypeCode = oTypeModel.OvertimeTypeCode.GetValueOrDefault();
                }


                string shiftFromTime = string.Empty;
                string shiftToTime = string.Empty;
                string shiftName = string.Empty;
                // Shift details are filled only for a positive shift code; otherwise the shift
                // name and times stay empty strings.
                if (shiftCode > 0)
                {
                    BLL.WorkFlow.LookupRepository lookupRepository = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage);

                    var shiftType = lookupRepository.GetShiftType(shiftCode);

                    shiftName = CurrentLanguage == Languages.Arabic ? shiftType.Arabic_Name : shiftType.Name;
                    // A fixed shift uses its configured times. A flexible shift ends at clock-in
                    // plus WorkingHours. For example, clock-in "08:15" with 7.5 working hours adds
                    // 450 minutes, giving "15:45:00".
                    if (shiftType.ShiftTimeTypeCode == (int)ShiftTimeTypeRestriction.Fixed_time)
                    {
                        shiftFromTime = shiftType.ShiftTimeFrom;
                        shiftToTime = shiftType.ShiftTimeTo;
                    }
                    else
                    {
                        if (shiftType.ShiftTimeTypeCode == (int)ShiftTimeTypeRestriction.Flexable_time)
                        {
                            if (!string.IsNullOrEmpty(attendanceOverTimeMinutes.AcTimeIn))
                            {
                                shiftFromTime = attendanceOverTimeMinutes.AcTimeIn;
                                var timeParts = attendanceOverTimeMinutes.AcTimeIn.Split(':');
                                var timeEnd = new TimeSpan(Convert.ToInt32(timeParts[0]), Convert.ToInt32(timeParts[1]), 0).Add(new TimeSpan(0, (int)(shiftType.WorkingHours.GetValueOrDefault() * 60), 0));
                                // TimeSpan.ToString gives the "hh:mm:ss" form, and "d.hh:mm:ss"
                                // once the sum reaches a full day.
                                shiftToTime = timeEnd.ToString();

                                // For a flexible shift the overtime start is moved to the computed
                                // shift end, so the morning/evening split and the display both
                                // start there.
                                overTimeFrom = shiftToTime;
                            }
                        }
                    }
                }

                // The stored request is loaded because the split and dependency helpers need its
                // TimeFrom, TimeTo, IsNextDay and dependency fields.
                OverTimeRequestModel overtime = overtimeRepo.GetById(overtimeRequest.OverTimeRequestId.Value);
                if (overtimeRequest.OvertimeTypeCode == (int)OvertimeType.Morning_Evening_Overtime)
                {
                    CakOverTimeMorningAndEvening(ref attendanceOverMinutesEvening, ref attendanceOverMinutesMorning, ref overMinutesEvening, ref overMinutesMorning, overTimeTo, overTimeFrom, overtime, overtimeTypeRepository);

                    // Each part takes the smaller of attendance and requested minutes unless
                    // attendance-only is set. For example, attendance morning 90 against requested
                    // 60 gives 60; with attendance-only it gives 90.
                    overtimeRequest.ActualMinutesMorning = (calculate_Overtime_From_TimeAttandance_Only || attendanceOverMinutesMorning < overMinutesMorning) ? attendanceOverMinutesMorning : overMinutesMorning;
                    overtimeRequest.ActualMinutesEvening = (calculate_Overtime_From_TimeAttandance_Only || attendanceOverMinutesEvening < overMinutesEvening) ? attendanceOverMinutesEvening : overMinutesEvening;
                }

                // These locals receive CheckOverTimeDependOn's message and dependency-time
                // outputs; here the second one fills the helper's dependOnTimeFrom slot.
                string overTimeDateDependOnPeriod = null;
                string overTimeDTODependOnPeriod = string.Empty;
                string dependOnTimeTo = string.Empty;
                // A non-zero DependOn ties the overtime to a vacation-by-time (1) or a permission
                // request (2). The helper may replace the window and the attendance minutes before
                // the cap below.
                if (overtimeRequest.DependOn != 0)
                {
                    CheckOverTimeDependOn(overtime, ref overTimeTo, ref overTimeFrom, ref attendanceOverMinutes, ref overTimeDateDependOnPeriod, ref overTimeDTODependOnPeriod, ref dependOnTimeTo, shiftToTime);
                }

                // The same capping rule applied to the total. For example, 150 attended minutes
                // against 120 requested gives 120, unless attendance-only is set.
                overtimeRequest.ActualMinutes = (calculate_Overtime_From_TimeAttandance_Only || attendanceOverMinutes < overtimeRequest.MinutesCount) ? attendanceOverMinutes : overtimeRequest.MinutesCount;

                // Once any signer has saved values for this request, those stored actual minutes
                // replace the computed ones, so every later viewer sees the signed figures.
                if (overtimeSignatureRepo.CheckHaveAnySignatureDone(overtimeRequest.OverTimeRequestId.Value))
                {
                    long signatureCodeDone = overtimeSignatureRepo.GetSignatureCodeDone(overtimeRequest.OverTimeRequestId.Value);
                    OverTimeRequestFinalSignatureModel overTimeRequestFinalSignaturemodel = overtimeSignatureRepo.GetById(signatureCodeDone);

                    overtimeRequest.ActualMinutes = overTimeRequestFinalSignaturemodel.ActualMinutes;
                    overtimeRequest.ActualMinutesEvening = overTimeRequestFinalSignaturemodel.ActualMinutesEvening;
                    overtimeRequest.ActualMinutesMorning = overTimeRequestFinalSignaturemodel.ActualMinutesMorning;
                }

                // OverMinutes shows the attendance minutes after any dependency override, before
                // capping, next to the capped ActualMinutes.
                overtimeRequest.OverMinutes = attendanceOverMinutes;
                overtimeRequest.OverTimeFromAttandance = overTimeFrom;
                overtimeRequest.OverTimeToAttandance = overTimeTo;
                overtimeRequest.ShiftName = shiftName;
                overtimeRequest.ShiftFromTime = shiftFromTime;
                overtimeRequest.ShiftToTime = shiftToTime;
                // The type name comes from the stored request's type code, not from the code this
                // loop may have re-derived on the row.
                overtimeRequest.OvertimeTypeName = (CurrentLanguage == Languages.Arabic ? overtimeTypeRepository.GetById(overtime.OvertimeTypeCode).Arabic_Name : overtimeTypeRepository.GetById(overtime.OvertimeTypeCode).Name);

            }
            // The whole list is built in memory and then paged, sorted and filtered by Kendo's
            // ToDataSourceResult.
            return Json(CalculateEmployeesOvertimeFinal.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the signing form for one signature. Both ids arrive encrypted in the URL and are
        /// decrypted, then converted to numbers; a value that does not convert throws.
        /// </summary>
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            if (!CheckAuthorization((int)UserAuthorization.OverTimeRequestFinalSignature_Edit))
            {
                return View(UnAuthorized);
            }

            var id = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt64(BLL.Base.EncryptionManager.DecryptUrl(strRequestId));

            OverTimeRequestRepository overtimeRepository = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
            OverTimeRequestModel overtimeRequestModel = overtimeRepository.GetById(requestId);

            EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            EmployeeModel employeeInfo = empRepository.GetEmployeeInfo(overtimeRequestModel.EmployeeId);

            // The employee photo is the only awaited step; the rest of the action runs
            // synchronously.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.OverTimeRequestModel = overtimeRequestModel;
            var clientLocalTime = GetClientDateTime(DateTime.UtcNow);

            var StartPeriodTransaction = System.Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            var calculate_Overtime_From_TimeAttandance_Only = System.Convert.ToBoolean(CommonHelper.GetConfigParameter("WFOvertimeFinalFromTimeAttandanceOnly").ConfigValue);
            double attendanceOverMinutesEvening = 0;
            double attendanceOverMinutesMorning = 0;
            double overMinutesEvening = 0;
            double overMinutesMorning = 0;
            // CantEdit is sent in the model so the form can be locked when attendance-only mode
            // finds no attendance window.
            bool CantEdit = false;

            // A missing request date becomes DateTime.MinValue for the attendance lookup.
            DateTime requestDate = overtimeRequestModel.RequestDate.GetValueOrDefault();
            OvertimeTypeRepository overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
            EmployeeOverTimeAttandace attendanceOverTimeMinutes = empRepository.GetEmployeeOverTimeMinutes(overtimeRequestModel.EmployeeId, requestDate, StartPeriodTransaction);
            String overTimeTo = attendanceOverTimeMinutes.overTimeTo;
            String overTimeFrom = attendanceOverTimeMinutes.overTimeFrom;
            var shiftCode = attendanceOverTimeMinutes.ShiftCode;
            var attendanceOverMinutes = attendanceOverTimeMinutes.overMinutes;

            // Before-shift overtime applies only when this setting is on and the request ends at
            // or before the shift start. For example, shift start "08:00" and request TimeTo 07:30
            // gives true; the window is then replaced further down.
            var calculate_OvertimeBeforeShift = System.Convert.ToBoolean(CommonHelper.GetConfigParameter("WfCalculateOvertimeBeforeShift").ConfigValue);
            BLL.WorkFlow.LookupRepository lookupRepository = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage);
            bool OvertimeBeforShiftTimeFrom = false;
            if (attendanceOverTimeMinutes.ShiftTimeFrom != null)
            {
                var shiftFromTimeBeforShift = attendanceOverTimeMinutes.ShiftTimeFrom.Split(':');
                TimeSpan shiftfromtime = new TimeSpan(Convert.ToInt32(shiftFromTimeBeforShift[0]), Convert.ToInt32(shiftFromTimeBeforShift[1]), 0);
                OvertimeBeforShiftTimeFrom = (calculate_OvertimeBeforeShift && (overtimeRequestModel.TimeTo <= shiftfromtime) ? true : false);
            }

            string shiftFromTime = string.Empty;
            string shiftToTime = string.Empty;
            string shiftName = string.Empty;
            // Unlike the report grid, any shift that is not flexible with a clock-in falls back to
            // its configured times here.
            if (shiftCode > 0)
            {
                ShiftTypeModel shiftType = lookupRepository.GetShiftType(shiftCode);

                shiftName = CurrentLanguage == Languages.Arabic ? shiftType.Arabic_Name : shiftType.Name;
                if (shiftType.ShiftTimeTypeCode == (int)ShiftTimeTypeRestriction.Flexable_time && !string.IsNullOrEmpty(attendanceOverTimeMinutes.AcTimeIn))
                {
                    shiftFromTime = attendanceOverTimeMinutes.AcTimeIn;
                    var timeParts = attendanceOverTimeMinutes.AcTimeIn.Split(':');
                    var timeEnd = new TimeSpan(Convert.ToInt32(timeParts[0]), Convert.ToInt32(timeParts[1]), 0)
                    .Add(new TimeSpan(0, (int)(shiftType.WorkingHours.GetValueOrDefault() * 60), 0));
                    shiftToTime = timeEnd.ToString();
                    overTimeFrom = shiftToTime;
                }
                else
                {
                    shiftFromTime = shiftType.ShiftTimeFrom;
                    shiftToTime = shiftType.ShiftTimeTo;
                }
            }

            // In attendance-only mode an incomplete attendance window cannot be signed: an error
            // is shown and the form is locked.
            if (calculate_Overtime_From_TimeAttandance_Only && (string.IsNullOrEmpty(overTimeFrom) || string.IsNullOrEmpty(overTimeTo)))
            {
                ViewBag.ErrorMessage = OverTimeRequestRes.MsgOvertimeFinalFromTimeAttandanceNotVaild;
                CantEdit = true;
            }
            //calculate new overtime type that not exists in request
            if (calculate_Overtime_From_TimeAttandance_Only && !string.IsNullOrEmpty(overTimeFrom) && !string.IsNullOrEmpty(overTimeTo))
            {
                var attenderFromTime = overTimeFrom.Split(':');
                TimeSpan attenderFrom = new TimeSpan(Convert.ToInt32(attenderFromTime[0]), Convert.ToInt32(attenderFromTime[1]), 0);

                var attenderToTime = overTimeTo.Split(':');
                TimeSpan attenderTo = new TimeSpan(Convert.ToInt32(attenderToTime[0]), Convert.ToInt32(attenderToTime[1]), 0);
                // The re-derived type code replaces the one on the in-memory request only; this
                // GET action does not save it.
                var oTypeModel = overtimeTypeRepository.GetOverTimeFactor(overtimeRequestModel.EmployeeId, overtimeRequestModel.RequestDate, attenderFrom, attenderTo);
                overtimeRequestModel.OvertimeTypeCode = oTypeModel.OvertimeTypeCode.GetValueOrDefault();
            }

            // The morning/evening split runs before the dependency and before-shift overrides, so
            // it uses the attendance or flexible-shift window.
            if (overtimeRequestModel.OvertimeTypeCode == (int)OvertimeType.Morning_Evening_Overtime)
            {
                CakOverTimeMorningAndEvening(ref attendanceOverMinutesEvening, ref attendanceOverMinutesMorning, ref overMinutesEvening, ref overMinutesMorning, overTimeTo, overTimeFrom, overtimeRequestModel, overtimeTypeRepository);
            }

            ViewBag.OvertimeTypeName = CurrentLanguage == Languages.Arabic ? overtimeTypeRepository.GetById(overtimeRequestModel.OvertimeTypeCode).Arabic_Name : overtimeTypeRepository.GetById(overtimeRequestModel.OvertimeTypeCode).Name;
            string msgOverTimeDependOn = null;
            string dependOnTimeFrom = string.Empty;
            string dependOnTimeTo = string.Empty;
            // Here the dependency message goes to the view, and the dependency's own from/to times
            // are shown next to the calculated window.
            if (overtimeRequestModel.DependOn != 0)
            {
                CheckOverTimeDependOn(overtimeRequestModel, ref overTimeTo, ref overTimeFrom, ref attendanceOverMinutes, ref msgOverTimeDependOn, ref dependOnTimeFrom, ref dependOnTimeTo, shiftToTime);
            }

            // The before-shift window is applied last and wins over any dependency result:
            // clock-in to shift start. For example, "06:30" to "08:00" gives 90 minutes. This step
            // needs a non-empty AcTimeIn.
            if (OvertimeBeforShiftTimeFrom)
            {
                overTimeFrom = attendanceOverTimeMinutes.AcTimeIn;
                string[] shiftfromtime1 = overTimeFrom.Split(':');
                TimeSpan endTimeSpan = new TimeSpan(Convert.ToInt32(shiftfromtime1[0]), Convert.ToInt32(shiftfromtime1[1]), 0);

                overTimeTo = attendanceOverTimeMinutes.ShiftTimeFrom;
                string[] shiftTimeFrom = overTimeTo.Split(':');
                TimeSpan attendedfromtime2 = new TimeSpan(Convert.ToInt32(shiftTimeFrom[0]), Convert.ToInt32(shiftTimeFrom[1]), 0);

                attendanceOverMinutes = (attendedfromtime2 - endTimeSpan).TotalMinutes;
            }
            ViewBag.OverMinutes = attendanceOverMinutes;
            ViewBag.MsgOverTimeDependOn = msgOverTimeDependOn;
            ViewBag.DependOnTimeTo = dependOnTimeTo;
            ViewBag.DependOnTimeFrom = dependOnTimeFrom;
            ViewBag.ShiftName = shiftName;
            ViewBag.ShiftFromTime = shiftFromTime;
            ViewBag.ShiftToTime = shiftToTime;
            ViewBag.OverMinutesEvening = overMinutesEvening;
            ViewBag.OverMinutesMorning = overMinutesMorning;
            ViewBag.AttandanceOverMinutesEvening = attendanceOverMinutesEvening;
            ViewBag.AttandanceOverMinutesMorning = attendanceOverMinutesMorning;

            OverTimeRequestFinalSignatureRepository overtimeSignatureRepo = new OverTimeRequestFinalSignatureRepository(ConnectionString, CurrentLanguage);

            double? actualMinutes;
            double? actualMinutesEvening;
            double? actualMinutesMorning;

            // If an earlier signer saved values, the form is prefilled with them; otherwise it
            // uses the capped calculation.
            if (overtimeSignatureRepo.CheckHaveAnySignatureDone(requestId))
            {
                long signatureCodeDone = overtimeSignatureRepo.GetSignatureCodeDone(requestId);
                OverTimeRequestFinalSignatureModel overTimeRequestFinalSignaturemodel = overtimeSignatureRepo.GetById(signatureCodeDone);
                actualMinutes = overTimeRequestFinalSignaturemodel.ActualMinutes;
                actualMinutesEvening = overTimeRequestFinalSignaturemodel.ActualMinutesEvening;
                actualMinutesMorning = overTimeRequestFinalSignaturemodel.ActualMinutesMorning;

            }
            else
            {
                actualMinutes = (calculate_Overtime_From_TimeAttandance_Only || attendanceOverMinutes < overtimeRequestModel.MinutesCount) ? attendanceOverMinutes : overtimeRequestModel.MinutesCount;
                actualMinutesEvening = (calculate_Overtime_From_TimeAttandance_Only || attendanceOverMinutesEvening < overMinutesEvening) ? attendanceOverMinutesEvening : overMinutesEvening;
                actualMinutesMorning = (calculate_Overtime_From_TimeAttandance_Only || attendanceOverMinutesMorning < overMinutesMorning) ? attendanceOverMinutesMorning : overMinutesMorning;
            }

            // The factor depends on the effect type. For the Balance effect a positive
            // BalanceFactor replaces Factor: Factor 1.5 with BalanceFactor 2 gives 2, while a
            // BalanceFactor of null or 0 keeps 1.5.
            var ovTypeModel = overtimeTypeRepository.GetById(overtimeRequestModel.OvertimeTypeCode);

            var factor = ovTypeModel.Factor;
            if (overtimeRequestModel.OvertimeEffectCode == (int)OvertimeEffect.Balance)
            {
                if (ovTypeModel.BalanceFactor != null && ovTypeModel.BalanceFactor > 0)
                {
                    factor = (double)ovTypeModel.BalanceFactor;
                }
            }

            ViewBag.Factor = factor;
            // Zero defaults let the view read the morning/evening factors for every overtime type.
            ViewBag.FactorMorning = 0d;
            ViewBag.FactorEvening = 0d;
            //calculate morning and evening
            if (overtimeRequestModel.OvertimeTypeCode == (int)OvertimeType.Morning_Evening_Overtime)
            {
                var ovTypeEvening = overtimeTypeRepository.GetById((int)OvertimeType.Evening_Overtime);
                var ovTypeMorning = overtimeTypeRepository.GetById((int)OvertimeType.Morning_Overtime);

                ViewBag.FactorMorning = ovTypeMorning.Factor;
                ViewBag.FactorEvening = ovTypeEvening.Factor;

                if (overtimeRequestModel.OvertimeEffectCode == (int)OvertimeEffect.Balance)
                {
                    if (ovTypeMorning.BalanceFactor != null && ovTypeMorning.BalanceFactor > 0)
                    {
                        ViewBag.FactorMorning = ovTypeMorning.BalanceFactor;
                    }
                }

                if (overtimeRequestModel.OvertimeEffectCode == (int)OvertimeEffect.Balance)
                {
                    if (ovTypeEvening.BalanceFactor != null && ovTypeEvening.BalanceFactor > 0)
                    {
                        ViewBag.FactorEvening = ovTypeEvening.BalanceFactor;
                    }
                }
            }

            // A default of 1 is shown unless placement-to-shift-hours is enabled and the effect is
            // Balance.
            ViewBag.BalanceDueDay = 1;

            // Converts weighted hours into shift days. For example, 240 minutes × 1.5 = 360,
            // divided by 60 gives 6 hours, and with 8 shift hours that is 0.75.
            if (System.Convert.ToBoolean(CommonHelper.GetConfigParameter("WFPlacementOvertimeFinalHoursToShifthours").ConfigValue) && overtimeRequestModel.OvertimeEffectCode == (int)OvertimeEffect.Balance)
            {
                var WfOverTimeNumberShiftHours = System.Convert.ToDouble(CommonHelper.GetConfigParameter("WFOverTimeNumberShiftHours").ConfigValue);
                if (overtimeRequestModel.OvertimeTypeCode == (int)OvertimeType.Morning_Evening_Overtime)
                {
                    // Each part is rounded to two decimals before summing. For example, morning
                    // 120 × 1.5 / 60 / 8 = 0.375, which rounds to 0.38; evening 60 × 2 / 60 / 8 =
                    // 0.25; the total is 0.63.
                    ViewBag.BalanceDueDay = Math.Round((Math.Round((Convert.ToDouble(actualMinutesMorning.GetValueOrDefault() * ViewBag.FactorMorning) / 60) / WfOverTimeNumberShiftHours, 2)) + (Math.Round((Convert.ToDouble(actualMinutesEvening.GetValueOrDefault() * ViewBag.FactorEvening) / 60) / WfOverTimeNumberShiftHours, 2)), 2);
                }
                else
                {
                    ViewBag.BalanceDueDay = Math.Round(actualMinutes.GetValueOrDefault() * factor / 60 / WfOverTimeNumberShiftHours, 2);
                }
            }

            // The form model carries the signature and request ids, the actual minutes, the
            // possibly re-derived type and the attendance window back to the POST.
            var model = new OverTimeRequestFinalSignatureModel()
            {
                OverTimeRequestFinalSignatureId = id,
                OverTimeRequestId = requestId,
                ActualMinutes = actualMinutes,
                ActualMinutesMorning = actualMinutesMorning,
                ActualMinutesEvening = actualMinutesEvening,
                OvertimeTypeCode = overtimeRequestModel.OvertimeTypeCode,
                OverTimeFromAttandance = overTimeFrom,
                OverTimeToAttandance = overTimeTo,
                CantEdit = CantEdit
            };

            RequestTypeModel requestModel = new RequestTypeRepository(ConnectionString, CurrentLanguage).GetById(RequestTypeInt);
            ViewBag.SignatureRefusedComentMandatory = requestModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedcommentMandatory = requestModel.SignatureApprovedCommentMandatory;

            // Ajax callers get only the partial view.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        /// <summary>
        /// Replaces the overtime window and minutes with those of the linked vacation (DependOn 1)
        /// or permission (DependOn 2). When the link is missing, it sets only the message and
        /// returns, leaving the window and minutes as they were. Any other DependOn value changes
        /// nothing.
        /// </summary>
        private void CheckOverTimeDependOn(OverTimeRequestModel overTimeRequestModel, ref string overTimeTo, ref string overTimeFrom, ref double overMinutes, ref string msgOverTimeDependOn, ref string dependOnTimeFrom, ref string dependOnTimeTo, string shiftToTimeStr)
        {
            if (overTimeRequestModel.DependOn == 1)
            {
                CombinedVacationsRequestRepository combinedVacationsRequestRepository = new CombinedVacationsRequestRepository(ConnectionString, CurrentLanguage);
                // The lookup looks for a vacation-by-time for the employee between the request's
                // from and to dates; missing dates become DateTime.MinValue.
                var vacationRequest = combinedVacationsRequestRepository.CheckIfEmpHaveVacationByTime(overTimeRequestModel.EmployeeId, overTimeRequestModel.RequestDate.GetValueOrDefault(), overTimeRequestModel.RequestDateTo.GetValueOrDefault());
                if (vacationRequest == null)
                {
                    msgOverTimeDependOn = OverTimeRequestRes.MsgEmpDontHaveVacationByTime;
                    return;
                }
                else
                {
                    // The window becomes the vacation's times. For example, 10:00 to 12:30 gives
                    // 150 minutes.
                    overTimeFrom = vacationRequest.TimeFrom.ToString();
                    overTimeTo = vacationRequest.TimeTo.ToString();
                    overMinutes = vacationRequest.TimeTo.GetValueOrDefault().TotalMinutes - vacationRequest.TimeFrom.GetValueOrDefault().TotalMinutes;
                }
            }
            else if (overTimeRequestModel.DependOn == 2)
            {
                // The permission branch first checks that the request has a linked permission id.
                PermissionRequestRepository permissionRequestRepository = new PermissionRequestRepository(ConnectionString, CurrentLanguage);

                if (overTimeRequestModel.PermissionRequestId == null)
                {
                    msgOverTimeDependOn = OverTimeRequestRes.MsgEmpDontHavePermissionsRequest;
                    return;
                }

                PermissionRequestModel permissionRequest = permissionRequestRepository.GetById((long)overTimeRequestModel.PermissionRequestId);

                // The dependency times are captured for display before any next-day adjustment.
                dependOnTimeFrom = permissionRequest.TimeFrom.ToString();
                dependOnTimeTo = permissionRequest.TimeTo.ToString();

                // The outputs are cleared first, so if neither case below matches, the window is
                // empty and minutes are 0.
                overTimeFrom = string.Empty;
                overTimeTo = string.Empty;
                overMinutes = 0;

                // A permission that ends on the next day gets 24 hours added to its end so the
                // comparisons stay ordered. For example, 01:30 becomes 25:30, shown as
                // "1.01:30:00".
                if (permissionRequest.IsNextDay)
                {
                    TimeSpan newTimeTo = new TimeSpan(0, permissionRequest.TimeTo.Hours + 24, permissionRequest.TimeTo.Minutes, permissionRequest.TimeTo.Seconds);

                    permissionRequest.TimeTo = newTimeTo;
                }

                // shiftToTime stays zero when no shift end is given or parsing fails, because
                // TryParse then outputs zero.
                TimeSpan shiftToTime = new TimeSpan();

                // Case one: the shift ends inside the permission, so overtime runs from shift end
                // to permission end. For example, shift end 16:00 with permission 14:00–18:00
                // gives 120 minutes.
                if (!String.IsNullOrEmpty(shiftToTimeStr) && TimeSpan.TryParse(shiftToTimeStr, out shiftToTime) && shiftToTime > permissionRequest.TimeFrom && shiftToTime < permissionRequest.TimeTo)
                {
                    overTimeFrom = shiftToTime.ToString();
                    overTimeTo = permissionRequest.TimeTo.ToString();
                    overMinutes = (permissionRequest.TimeTo.TotalMinutes - shiftToTime.TotalMinutes);
                }
                else if (permissionRequest.TimeFrom >= shiftToTime)
                {
                    // Case two: the permission starts at or after the shift end (always true when
                    // no shift end was parsed), so the whole permission counts. For example,
                    // 17:00–19:00 gives 120.
                    overTimeFrom = permissionRequest.TimeFrom.ToString();
                    overTimeTo = permissionRequest.TimeTo.ToString();
                    overMinutes = (permissionRequest.TimeTo.TotalMinutes - permissionRequest.TimeFrom.TotalMinutes);
                }


            }
        }

        /// <summary>
        /// Returns false with a resource message when the chosen action breaks a rule. Refuse or
        /// approve without a comment fails only if the request type makes the comment mandatory.
        /// Sending back always needs a comment, and Pending is never allowed. After that, the
        /// stored signature must be the current turn and belong to the signed-in user.
        /// </summary>
        private bool validateSaveSignature(OverTimeRequestFinalSignatureModel dto, ref string errorMessage)
        {
            if (dto.Approved == (int)SignatureActions.Refuse_The_Request && string.IsNullOrEmpty(dto.SignatureComment))
            {
                RequestTypeRepository reqTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                bool? signatureRefusedComentMandatory = reqTypeRepo.CheckSignatureRefusedComentMandatory(RequestTypeInt);
                if ((bool)signatureRefusedComentMandatory)
                {
                    errorMessage = WFCommonRes.MsgSignatureRefusedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == (int)SignatureActions.Accepte_The_Request && string.IsNullOrEmpty(dto.SignatureComment))
            {
                RequestTypeRepository reqTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
                bool? signatureApprovedCommentMandatory = reqTypeRepo.CheckSignatureApprovedComentMandatory(RequestTypeInt);
                if ((bool)signatureApprovedCommentMandatory)
                {
                    errorMessage = WFCommonRes.MsgSignatureApprovedComentMandatory;
                    return false;
                }
            }
            else if (dto.Approved == (int)SignatureActions.Send_To_Another_Before_Your_Signature && string.IsNullOrEmpty(dto.SignatureComment))  // pass to before me
            {
                errorMessage = WFCommonRes.SignatureCommentInverseRequired;
                return false;
            }
            else if (dto.Approved == (int)SignatureActions.Pending)
            {
                errorMessage = WFCommonRes.ApprovedActionCantBePending;
                return false;
            }

            // The turn and owner checks use the stored signature row, not the client's values, and
            // run only after the action checks pass.
            OverTimeRequestFinalSignatureRepository signatureRepo = new OverTimeRequestFinalSignatureRepository(ConnectionString, CurrentLanguage);
            OverTimeRequestFinalSignatureModel signatureModel = signatureRepo.GetById(dto.OverTimeRequestFinalSignatureId);

            if (signatureModel.Turn == (int)Turn.Taken)
            {
                errorMessage = WFCommonRes.SignatureActionTaken;
                return false;
            }
            if (signatureModel.Turn == (int)Turn.Later)
            {
                errorMessage = WFCommonRes.SignatureNotPendingYourTurn;
                return false;
            }
            if (signatureModel.UserId != CurrentUser.UserCode)
            {
                errorMessage = WFCommonRes.SignatureNotPendingInThisUser;
                return false;
            }
            return true;
        }

        // POST: WorkFlow/OverTimeRequestFinalSignature/Save

        [HttpPost]
        [JsonFilter(Param = "lstOverTimeRequestFinalModel", JsonDataType = typeof(List<OverTimeRequestFinalSignatureModel>))]
        public ActionResult Save(List<OverTimeRequestFinalSignatureModel> lstOverTimeRequestFinalModel, bool fromSaveIndex)
        {
            // Batch save of signatures. It checks the delete permission code rather than edit.
            if (!CheckAuthorization((int)UserAuthorization.OverTimeRequestFinalSignature_Delete))
            {
                return View(UnAuthorized);
            }

            // isValid is set to true whenever a row is skipped or an exception occurs, so at the
            // end it selects the failure or partial-success response rather than success.
            bool isValid = false;
            string validationMsg = string.Empty;


            RequestTypeRepository requestTypeRepo = new RequestTypeRepository(ConnectionString, CurrentLanguage);
            RequestTypeModel requestType = requestTypeRepo.GetById(RequestTypeInt);
            // Collects one entry per committed row; after the loop the same list drives the push,
            // mail and audit threads.
            var allLogsLst = new List<OverTimeFinalSendMailThread>();
            List<OverTimeRequestFinalSignatureModel> oldRequestsLst = new List<OverTimeRequestFinalSignatureModel>();


            try
            {

                // All config values are read once per batch. A value that does not convert throws
                // inside the try and is handled by the catch below.
                var min_OverTime_Hours_count = Convert.ToInt32(CommonHelper.GetConfigParameter("WFMinOverTimeHoursCount").ConfigValue);
                var max_OverTime_Hours_count = Convert.ToDouble(CommonHelper.GetConfigParameter("WFMaxOverTimeHoursCount").ConfigValue);
                var StartPeriodTransaction = CommonHelper.GetConfigParameter("WFStartPeriodTransaction");
                var overTime_NumberShiftHours = Convert.ToDouble(CommonHelper.GetConfigParameter("WFOverTimeNumberShiftHours").ConfigValue);
                var PlacementOvertimeFinalHours_Shift_hours = Convert.ToBoolean(CommonHelper.GetConfigParameter("WFPlacementOvertimeFinalHoursToShifthours").ConfigValue);
                var calculate_Overtime_From_TimeAttandance_Only = System.Convert.ToBoolean(CommonHelper.GetConfigParameter("WFOvertimeFinalFromTimeAttandanceOnly").ConfigValue);
                var monthelyWorkingDays = System.Convert.ToInt32(CommonHelper.GetConfigParameter("WFMonthelyWorkingDays").ConfigValue);
                var dailyWorkingHours = System.Convert.ToInt32(CommonHelper.GetConfigParameter("WFDailyWorkingHours").ConfigValue);

                var calculate_OvertimeBeforeShift = System.Convert.ToBoolean(CommonHelper.GetConfigParameter("WfCalculateOvertimeBeforeShift").ConfigValue);

                EmployeeRepository empRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                OvertimeTypeRepository overtimeTypeRepository = new OvertimeTypeRepository(ConnectionString, CurrentLanguage);
                OverTimeRequestRepository overtimeRepo = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
                OverTimeRequestFinalSignatureRepository overtimeSignatureRepo = new OverTimeRequestFinalSignatureRepository(ConnectionString, CurrentLanguage);
                BLL.WorkFlow.LookupRepository lookupRepository = new BLL.WorkFlow.LookupRepository(ConnectionString, CurrentLanguage);


                var clientLocalTime = GetClientDateTime(DateTime.UtcNow);

                if (AppSettings.AuditingDataEnabled)
                {
                    // The audit snapshot of existing signatures is taken before any row is
                    // changed.
                    oldRequestsLst.AddRange(overtimeSignatureRepo.GetByRequestIdz(lstOverTimeRequestFinalModel.Select(x => x.OverTimeRequestId).ToList()));
                }

                // All requests in the batch are loaded in one call and matched to rows by id.
                var overTimeRequestsLst = overtimeRepo.GetByIdz(lstOverTimeRequestFinalModel.Select(x => x.OverTimeRequestId).ToList());
                // isNeedRecalculate is reused for two purposes. First it holds the validation
                // result; later it records whether the signature saved and the after-track checks
                // passed, which decides commit and notification.
                bool isNeedRecalculate = false;

                foreach (var model in lstOverTimeRequestFinalModel)
                {
                    validationMsg = string.Empty;

                    isNeedRecalculate = validateSaveSignature(model, ref validationMsg);

                    // A row that fails validation with a non-Pending action is skipped, and the
                    // rest of the batch continues.
                    if (!isNeedRecalculate && model.Approved != (byte)SignatureActions.Pending)
                    {
                        isValid = true;
                        continue;
                    }

                    // A Pending action fails validation and reaches the else branch, which returns
                    // at once. Rows saved earlier in the batch stay committed but get no
                    // notifications.
                    if (model.Approved != (byte)SignatureActions.Pending)
                    {
                        var overtimeRequest = overTimeRequestsLst.FirstOrDefault(x => x.OverTimeRequestId == model.OverTimeRequestId);

                        // When saving from the grid (fromSaveIndex), the minutes are worked out on
                        // the server if no signer has saved yet, or copied from the earlier
                        // signature if one has. Otherwise the client's values are used.
                        if (fromSaveIndex && !overtimeSignatureRepo.CheckHaveAnySignatureDone(model.OverTimeRequestId))
                        {
                            double attendanceOverMinutesEvening = 0;
                            double attendanceOverMinutesMorning = 0;
                            double overMinutesEvening = 0;
                            double overMinutesMorning = 0;
                            DateTime requestDate = overtimeRequest.RequestDate.GetValueOrDefault();
                            EmployeeOverTimeAttandace attendanceOverTimeMinutes = empRepository.GetEmployeeOverTimeMinutes(overtimeRequest.EmployeeId, requestDate, Convert.ToInt32(StartPeriodTransaction.ConfigValue));
                            var overTimeTo = attendanceOverTimeMinutes.overTimeTo;
                            var overTimeFrom = attendanceOverTimeMinutes.overTimeFrom;
                            var shiftCode = attendanceOverTimeMinutes.ShiftCode;
                            var attendanceOverMinutes = attendanceOverTimeMinutes.overMinutes;

                            bool OvertimeBeforShiftTimeFrom = false;
                            if (attendanceOverTimeMinutes.ShiftTimeFrom != null)
                            {
                                var shiftfromtimeBeforeShift = attendanceOverTimeMinutes.ShiftTimeFrom.Split(':');
                                TimeSpan shiftfromtime = new TimeSpan(Convert.ToInt32(shiftfromtimeBeforeShift[0]), Convert.ToInt32(shiftfromtimeBeforeShift[1]), 0);

                                // Same before-shift rule as the form: the request must end at or
                                // before the shift start and the setting must be on.
                                OvertimeBeforShiftTimeFrom = (calculate_OvertimeBeforeShift && (overtimeRequest.TimeTo <= shiftfromtime) ? true : false);
                            }

                            // An incomplete attendance window in attendance-only mode skips the
                            // row.
                            if (calculate_Overtime_From_TimeAttandance_Only)
                            {
                                if (string.IsNullOrEmpty(overTimeFrom) || string.IsNullOrEmpty(overTimeTo))
                                {
                                    validationMsg = OverTimeRequestRes.MsgOvertimeFinalFromTimeAttandanceNotVaild;
                                    isValid = true;
                                    continue;
                                }
                            }
                            // Here the before-shift override runs before re-typing and before the
                            // dependency step, so both of those then use the
                            // clock-in-to-shift-start window.
                            if (OvertimeBeforShiftTimeFrom)
                            {
                                overTimeFrom = attendanceOverTimeMinutes.AcTimeIn;
                                string[] attenderFromTime = overTimeFrom.Split(':');
                                TimeSpan actualApproveAttendetimeIn = new TimeSpan(Convert.ToInt32(attenderFromTime[0]), Convert.ToInt32(attenderFromTime[1]), 0);

                                overTimeTo = attendanceOverTimeMinutes.ShiftTimeFrom;
                                string[] actualAttendeTimeOut = overTimeTo.Split(':');
                                TimeSpan actualApproveAttendeTimeOut = new TimeSpan(Convert.ToInt32(actualAttendeTimeOut[0]), Convert.ToInt32(actualAttendeTimeOut[1]), 0);

                                attendanceOverMinutes = (actualApproveAttendeTimeOut - actualApproveAttendetimeIn).TotalMinutes;
                            }

                            // The re-derived type and the attendance window are written onto the
                            // row model so they are saved and used to update the request below.
                            if (calculate_Overtime_From_TimeAttandance_Only && !string.IsNullOrEmpty(overTimeFrom) && !string.IsNullOrEmpty(overTimeTo))
                            {
                                var attenderFromTime = overTimeFrom.Split(':');
                                TimeSpan attenderFrom = new TimeSpan(Convert.ToInt32(attenderFromTime[0]), Convert.ToInt32(attenderFromTime[1]), 0);

                                var attenderToTime = overTimeTo.Split(':');
                                TimeSpan attenderTo = new TimeSpan(Convert.ToInt32(attenderToTime[0]), Convert.ToInt32(attenderToTime[1]), 0);

                                OvertimeTypeModel oTypeModel = overtimeTypeRepository.GetOverTimeFactor(overtimeRequest.EmployeeId, overtimeRequest.RequestDate, attenderFrom, attenderTo);

                                overtimeRequest.OvertimeTypeCode = oTypeModel.OvertimeTypeCode.GetValueOrDefault();

                                model.OvertimeTypeCode = overtimeRequest.OvertimeTypeCode;
                                model.OverTimeFromAttandance = overTimeFrom;
                                model.OverTimeToAttandance = overTimeTo;
                            }

                            // Split types get only the morning/evening minutes. Other types get
                            // the shift-end and dependency handling and the capped total.
                            if (overtimeRequest.OvertimeTypeCode == (int)OvertimeType.Morning_Evening_Overtime)
                            {
                                CakOverTimeMorningAndEvening(ref attendanceOverMinutesEvening, ref attendanceOverMinutesMorning, ref overMinutesEvening, ref overMinutesMorning, overTimeTo, overTimeFrom, overtimeRequest, overtimeTypeRepository);

                                model.ActualMinutesMorning = (calculate_Overtime_From_TimeAttandance_Only || attendanceOverMinutesMorning < overMinutesMorning) ? attendanceOverMinutesMorning : overMinutesMorning;
                                model.ActualMinutesEvening = (calculate_Overtime_From_TimeAttandance_Only || attendanceOverMinutesEvening < overMinutesEvening) ? attendanceOverMinutesEvening : overMinutesEvening;
                            }
                            else
                            {
                                string overTimeDateDependOnPeriod = null;
                                string dependOnTimeTo = string.Empty;
                                string dependOnTimeFrom = string.Empty;
                                string shiftToTime = string.Empty;

                                // The shift end is needed only by the permission case of
                                // CheckOverTimeDependOn. A flexible shift also moves the overtime
                                // start to clock-in plus WorkingHours.
                                if (shiftCode > 0)
                                {
                                    ShiftTypeModel shiftType = lookupRepository.GetShiftType(shiftCode);

                                    if (shiftType.ShiftTimeTypeCode == (int)ShiftTimeTypeRestriction.Fixed_time)
                                    {
                                        shiftToTime = shiftType.ShiftTimeTo;
                                    }
                                    else if (shiftType.ShiftTimeTypeCode == (int)ShiftTimeTypeRestriction.Flexable_time && !string.IsNullOrEmpty(attendanceOverTimeMinutes.AcTimeIn))
                                    {
                                        string[] timeParts = attendanceOverTimeMinutes.AcTimeIn.Split(':');
                                        TimeSpan timeEnd = new TimeSpan(Convert.ToInt32(timeParts[0]), Convert.ToInt32(timeParts[1]), 0).Add(new TimeSpan(0, (int)(shiftType.WorkingHours.GetValueOrDefault() * 60), 0));
                                        shiftToTime = timeEnd.ToString();
                                        overTimeFrom = shiftToTime;
                                    }
                                }

                                if (overtimeRequest.DependOn != 0)
                                {
                                    CheckOverTimeDependOn(overtimeRequest, ref overTimeTo, ref overTimeFrom, ref attendanceOverMinutes, ref overTimeDateDependOnPeriod, ref dependOnTimeFrom, ref dependOnTimeTo, shiftToTime);
                                }

                                model.ActualMinutes = (calculate_Overtime_From_TimeAttandance_Only || attendanceOverMinutes < overtimeRequest.MinutesCount) ? attendanceOverMinutes : overtimeRequest.MinutesCount;
                            }
                        }

                        else if (fromSaveIndex && overtimeSignatureRepo.CheckHaveAnySignatureDone(model.OverTimeRequestId))
                        {
                            // Rows from the grid that already have a saved signature reuse those
                            // stored minutes.
                            long signatureCodeDone = overtimeSignatureRepo.GetSignatureCodeDone(model.OverTimeRequestId);
                            OverTimeRequestFinalSignatureModel overTimeRequestFinalSignaturemodel = overtimeSignatureRepo.GetById(signatureCodeDone);

                            model.ActualMinutes = overTimeRequestFinalSignaturemodel.ActualMinutes;
                            model.ActualMinutesEvening = overTimeRequestFinalSignaturemodel.ActualMinutesEvening;
                            model.ActualMinutesMorning = overTimeRequestFinalSignaturemodel.ActualMinutesMorning;
                        }

                        // The hour range checks run only when placement-to-shift-hours is off and
                        // the action is not a refusal.
                        if (!PlacementOvertimeFinalHours_Shift_hours && model.Approved != (byte)SignatureActions.Refuse_The_Request)
                        {
                            validationMsg = ValidateBeforSave(validationMsg, min_OverTime_Hours_count, max_OverTime_Hours_count, overTime_NumberShiftHours, model);
                            if (!string.IsNullOrEmpty(validationMsg))
                            {
                                isValid = true;
                                continue;
                            }
                        }

                        // Stamps the signature with the client's local date, time and Hijri date,
                        // and the signing user. Setting Turn to Taken stops the same row from
                        // being signed again.
                        model.SignatureDate = clientLocalTime;
                        model.SignatureTime = clientLocalTime.ToString("HH:mm:ss");
                        model.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientLocalTime);
                        model.UserId = CurrentUser.UserCode;
                        model.Turn = (byte)Turn.Taken;

                        // An approval needs at least one of the actual-minute fields.
                        if (model.Approved == (int)SignatureActions.Accepte_The_Request && model.ActualMinutes == null && model.ActualMinutesMorning == null && model.ActualMinutesEvening == null)
                        {
                            isValid = true;
                            validationMsg = OverTimeRequestRes.MsgShouldBeEnterOverTimeActualMinutes;
                            continue;


                        }
                        long NextSignId = 0;
                        int StepNumber = 0;
                        // Both the request update and the signature save run in one transaction.
                        // It commits only when isNeedRecalculate is still true at the end; in
                        // every other case, including the continue below, the scope is disposed
                        // without completing and rolls back.
                        using (var scope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            // The request update carries the id plus the cost center and effect
                            // chosen by the signer.
                            var overTimeRequestAfterSaveSig = new OverTimeRequestModel() {
                                OverTimeRequestId = model.OverTimeRequestId,
                                CostCenter = model.CostCenter,
                                OvertimeEffectCode = model.OvertimeEffectCode.GetValueOrDefault()
                            };
                            // Checked again because, when not saving from the grid, the window
                            // comes from the client.
                            if (calculate_Overtime_From_TimeAttandance_Only)
                            {
                                if (string.IsNullOrEmpty(model.OverTimeFromAttandance) || string.IsNullOrEmpty(model.OverTimeToAttandance))
                                {
                                    validationMsg = OverTimeRequestRes.MsgOvertimeFinalFromTimeAttandanceNotVaild;
                                    isValid = true;
                                    continue;
                                }
                            }
                            if (calculate_Overtime_From_TimeAttandance_Only)
                            {
                                int employeeCode = overtimeRequest.EmployeeId;

                                var attenderFromTime = model.OverTimeFromAttandance.Split(':');
                                overTimeRequestAfterSaveSig.TimeFrom = new TimeSpan(Convert.ToInt32(attenderFromTime[0]), Convert.ToInt32(attenderFromTime[1]), 0);

                                var attenderToTime = model.OverTimeToAttandance.Split(':');
                                overTimeRequestAfterSaveSig.TimeTo = new TimeSpan(Convert.ToInt32(attenderToTime[0]), Convert.ToInt32(attenderToTime[1]), 0);

                                overTimeRequestAfterSaveSig.OvertimeTypeCode = model.OvertimeTypeCode;
                                overTimeRequestAfterSaveSig.UpdatedFromFinal = true;
                                // Minutes are the rounded difference of the window. For example,
                                // 17:00–20:30 gives 1230 − 1020 = 210; with factor 1.5 that is
                                // 315. HoursCount is Math.Round(3.5), which is 4 under banker's
                                // rounding, weighted 6. With basic 9600, 30 days and 8 hours that
                                // is 40 per hour, so a cost of 240.
                                overTimeRequestAfterSaveSig.MinutesCount = Math.Round(overTimeRequestAfterSaveSig.TimeTo.TotalMinutes) - Math.Round(overTimeRequestAfterSaveSig.TimeFrom.TotalMinutes);

                                OvertimeTypeModel oTypeModel = overtimeTypeRepository.GetById(model.OvertimeTypeCode);

                                var factor = oTypeModel.Factor;
                                if (overTimeRequestAfterSaveSig.OvertimeEffectCode == (int)OvertimeEffect.Balance)
                                {
                                    if (oTypeModel.BalanceFactor != null && oTypeModel.BalanceFactor > 0)
                                    {
                                        factor = (double)oTypeModel.BalanceFactor;
                                    }
                                }

                                overTimeRequestAfterSaveSig.MinutesCountAfterFactor = overTimeRequestAfterSaveSig.MinutesCount * factor;
                                overTimeRequestAfterSaveSig.HoursCount = Math.Round(overTimeRequestAfterSaveSig.MinutesCount / 60);
                                overTimeRequestAfterSaveSig.HoursCountAfterFactor = overTimeRequestAfterSaveSig.HoursCount * factor;

                                var basic = empRepository.GetEmployeeBasicSalary(employeeCode);

                                overTimeRequestAfterSaveSig.Cost = Math.Round(overTimeRequestAfterSaveSig.HoursCountAfterFactor * (basic / monthelyWorkingDays / dailyWorkingHours), 2);
                            }
                            // The request row is updated only in attendance-only mode or when the
                            // signer changed the cost center or effect.
                            if (calculate_Overtime_From_TimeAttandance_Only || overtimeRequest.CostCenter != model.CostCenter || overtimeRequest.OvertimeEffectCode != model.OvertimeEffectCode.GetValueOrDefault())
                            {
                                overtimeSignatureRepo.UpdateCostCenterInRequest(overTimeRequestAfterSaveSig, calculate_Overtime_From_TimeAttandance_Only);
                            }

                            
                            // SaveSignature returns the next signer's user id, where 0 means no
                            // further step, and fills the new signature id and step number. A
                            // positive OperationResult marks the save as done.
                            int nextUserId = overtimeSignatureRepo.SaveSignature(model, out NextSignId, out StepNumber);
                            if (overtimeSignatureRepo.OperationResult > 0)
                            {
                                isNeedRecalculate = true;
                            }

                            TrackRepository trackRepository = new TrackRepository(ConnectionString, CurrentLanguage);
                            TrackModel trackModel = trackRepository.GetById(overtimeRequest.FinalApprovalTrackCode.GetValueOrDefault());

                            // The request is read again after saving so FinalApproval reflects
                            // this signature for the after-track mail check.
                            var usedRequestModel = overtimeRepo.GetById(model.OverTimeRequestId);


                            // May set isNeedRecalculate to false, which rolls back this row's
                            // save.
                            CheckSendEmailAfterTrackToUserType(ref validationMsg, requestType, empRepository, ref isNeedRecalculate, trackModel, usedRequestModel);

                            // Only rows that will commit are queued for notification, together
                            // with a signature link built from the request type and request id.
                            if (isNeedRecalculate)
                            {
                                allLogsLst.Add(new OverTimeFinalSendMailThread()
                                {
                                    OverTimeRequest = usedRequestModel,
                                    RequestSignatureModel = model,
                                    NextUserId = nextUserId,
                                    NextSignId = NextSignId,
                                    StepNumber = StepNumber,
                                    SignatureLink = GetSignatureLink(requestType.RequestTypeId.GetValueOrDefault(), overTimeRequestAfterSaveSig.OverTimeRequestId.GetValueOrDefault()),
                                });
                            }

                            if (isNeedRecalculate)
                            {
                                scope.Complete();
                            }
                        }

                        if (!isNeedRecalculate)
                        {
                            isValid = true;
                        }
                    }
                    else
                    {
                        // Any Pending action ends the whole request here, before notifications,
                        // audit and the hub refresh.
                        return Json(new { success = false, responseText = ValidationMessageRes.SelectAnotherOption }, JsonRequestBehavior.AllowGet);
                    }
                }
            }

            catch (Exception ex)
            {
                // An exception stops the loop. Rows already committed keep their entries in
                // allLogsLst and are still notified below.
                isValid = true;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save OverTime Request Final Signature Error");
            }

            if (isValid || !string.IsNullOrEmpty(validationMsg))
            {
                // A single-row batch that failed returns failure straight away, with the row's
                // message or a generic save-failed text.
                if (lstOverTimeRequestFinalModel.Count == 1)
                {
                    return Json(new { success = false, responseText = string.IsNullOrEmpty(validationMsg) ? ValidationMessageRes.SaveFailed : validationMsg });
                }
            }

            // Notifications, audit logging and the hub refresh run after the loop in this order;
            // the mail, push and audit work happens on background threads.
            if (requestType.IsMobile)
            {
                SendFirebaseNotification(allLogsLst);
            }

            if (requestType.SendEmailNotification)
            {
                SendMailInThread(allLogsLst);
            }

            if (AppSettings.AuditingDataEnabled)
            {
                LogData(oldRequestsLst);
            }

            StartWorkFlowHub(RequestTypeEnum);

            // A multi-row batch with any skipped row still reports success, with a message saying
            // some rows had errors.
            if (isValid || !string.IsNullOrEmpty(validationMsg))
            {
                return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccessWithSendingEmail }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Runs only when the request is finally approved, email notification is on and the track
        /// lists user types. The list is split on commas and parsed as ints, so a non-numeric entry
        /// throws. If a listed type has no employee for the requester and the track does not allow
        /// skipping, it sets the error and clears status, which stops the commit in the caller.
        /// </summary>
        private void CheckSendEmailAfterTrackToUserType(ref string errorMessage, RequestTypeModel requestTypes, EmployeeRepository empRepository, ref bool status, TrackModel track, OverTimeRequestModel overTimeRequestAfterSaveSig)
        {
            if (overTimeRequestAfterSaveSig.FinalApproval == 1 && requestTypes.SendEmailNotification && !string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
            {
                empRepository.GetEmployeeByUserType(0, (int)UserType.Employee, CurrentUser.UserCode);

                int[] otherSendMailToUserType = track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList().ToArray();

                foreach (var userTypeCode in otherSendMailToUserType)
                {
                    EmployeeModel employee = empRepository.GetEmployeeByUserType(overTimeRequestAfterSaveSig.EmployeeId, userTypeCode);
                    if (employee == null && !track.SkippSendEmailAfterTrack)
                    {
                        errorMessage = WFCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist;
                        status = false;
                    }
                }
            }
        }

        /// <summary>
        /// Total minutes are ActualMinutes, or morning plus evening when both are set, else 0,
        /// turned into hours rounded to two decimals. The three checks run in order and each later
        /// one overwrites the message. For example, 90 minutes is 1.5 hours: with a minimum of 2
        /// the minimum message is set, then with the Money effect and 8 shift hours it is replaced
        /// by the shift-hours message.
        /// </summary>
        private static string ValidateBeforSave(string validationMsg, int min_OverTime_Hours_count, double max_OverTime_Hours_count, double overTime_NumberShiftHours, OverTimeRequestFinalSignatureModel model)
        {

            double? actualTotalMinutes = (model.ActualMinutes != null ? model.ActualMinutes : ((model.ActualMinutesMorning != null) && (model.ActualMinutesEvening != null) ? model.ActualMinutesMorning + model.ActualMinutesEvening : null));
            var actualHoursCounts = Math.Round(actualTotalMinutes.GetValueOrDefault() / 60, 2);
            if (actualHoursCounts < min_OverTime_Hours_count)
            {
                validationMsg = OverTimeRequestRes.MsgActualMinuteValidation;
            }

            if (actualHoursCounts > max_OverTime_Hours_count)
            {
                validationMsg = String.Format(OverTimeRequestRes.OverTimeRequired, max_OverTime_Hours_count);
            }

            if (model.OvertimeEffectCode == (int)OvertimeEffect.Money || model.OvertimeEffectCode == (int)OvertimeEffect.Balance)
            {
                if (actualHoursCounts < overTime_NumberShiftHours)
                {
                    validationMsg = String.Format(OverTimeRequestRes.OvertimeHoursShouldBeMoreThanOrEqualOverTimeShiftHours, overTime_NumberShiftHours);
                }
            }

            return validationMsg;
        }

        /// <summary>
        /// Sends the emails on a background thread. Inside the thread, connection string, language
        /// and user come from the dataThread captured before it starts, not from the controller's
        /// request properties.
        /// </summary>
        private void SendMailInThread(List<OverTimeFinalSendMailThread> overTimeSendMailLst)
        {
            var dataThread = GetSendEmailDataThread();
            new Thread(delegate (object t)
            {
                try
                {
                    EmployeeRepository empRepository = new EmployeeRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    EmailTemplateRepository emailTemplateRepository = new EmailTemplateRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    // The signed-in user is loaded once and shown as the signatory in every
                    // template.
                    var UserLoged = empRepository.GetEmployeeByUserType(0, (int)UserType.Employee, dataThread.UserCode);
                    TrackRepository trackRepository = new TrackRepository(dataThread.ConnectionString, dataThread.CurrentLanguage);
                    foreach (var overtimeLog in overTimeSendMailLst)
                    {


                        OverTimeRequestModel overTimeRequ = overtimeLog.OverTimeRequest;
                        OverTimeRequestFinalSignatureModel requestSignatureModel = overtimeLog.RequestSignatureModel;

                        var signatureLink = overtimeLog.SignatureLink;
                        int employeeCode = overTimeRequ.EmployeeId;


                        var trackCode = overTimeRequ.FinalApprovalTrackCode;
                        string overTimeDate = overTimeRequ.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");

                        // RecordAddBy is the user who created the request; refusal and approval
                        // mails go to that user's employee record.
                        var empLogUserInfo = overTimeRequ.RecordAddBy;
                        EmployeeModel UserProvidRequestLevel = empRepository.GetEmployeeByUserType(0, (int)UserType.Employee, empLogUserInfo);

                        // For a finally approved request, the mail goes to each track user type
                        // that resolves to an employee, using the track's after-track template,
                        // and to the track's fixed address if one is set.
                        if (overTimeRequ.FinalApproval == 1)
                        {
                            TrackModel trackModel = trackRepository.GetById(trackCode.GetValueOrDefault());
                            if (!string.IsNullOrEmpty(trackModel.SendEmailAfterTrackToUserTypes))
                            {
                                int[] otherSendMailToUserType = trackModel.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList().ToArray();

                                foreach (var userTypeCode in otherSendMailToUserType)
                                {
                                    EmployeeModel otherUserTypeEmployee = empRepository.GetEmployeeByUserType(employeeCode, userTypeCode);
                                    if (otherUserTypeEmployee != null)
                                    {
                                        EmailTemplateModel emailTemplate = MailBody(signatureLink, employeeCode, requestSignatureModel.Approved, UserLoged, overTimeDate, otherUserTypeEmployee, empRepository, emailTemplateRepository, trackModel.EmailUserTypeAfterTrackTemplateCode);
                                        SendMail(otherUserTypeEmployee, emailTemplate, overTimeRequ.TrackCode, overTimeRequ.OverTimeRequestId.GetValueOrDefault(), dataThread);
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(trackModel.SendEmailAfterTrack))
                            {
                                // The fixed after-track address is wrapped in an otherwise empty
                                // employee so SendMail can use it as the receiver.
                                EmployeeModel otherUserModelEmail = new EmployeeModel()
                                {
                                    EMail = trackModel.SendEmailAfterTrack
                                };
                                EmailTemplateModel emailTemplate = MailBody(signatureLink, employeeCode, requestSignatureModel.Approved, UserLoged, overTimeDate, null, empRepository, emailTemplateRepository);
                                SendMail(otherUserModelEmail, emailTemplate, overTimeRequ.TrackCode, requestSignatureModel.OverTimeRequestId, dataThread);
                            }
                        }

                        // The requesting employee is always mailed, with the template chosen by
                        // this signature's action.
                        var requesterUserId = empRepository.GetUserIdByEmployeeCode(employeeCode);
                        var employee = empRepository.GetEmpMiniInfo(employeeCode);

                        EmailTemplateModel mailBody = MailBody(signatureLink, employeeCode, requestSignatureModel.Approved, UserLoged, overTimeDate, employee, empRepository, emailTemplateRepository);
                        SendMail(employee, mailBody, trackCode.GetValueOrDefault(), requestSignatureModel.OverTimeRequestId, dataThread);

                        // A non-zero next user gets the in-progress template, which MailBody maps
                        // to the new-request template.
                        if (overtimeLog.NextUserId != 0)
                        {
                            EmployeeModel nextUserModel = empRepository.GetEmployeeByUserType(0, (int)UserType.Employee, overtimeLog.NextUserId);
                            EmailTemplateModel nextUserMailBody = MailBody(signatureLink, employeeCode, (byte)SignatureStep.In_progress, UserLoged, overTimeDate, nextUserModel, empRepository, emailTemplateRepository);
                            SendMail(nextUserModel, nextUserMailBody, trackCode.GetValueOrDefault(), requestSignatureModel.OverTimeRequestId, dataThread);
                        }

                        // The creator gets a copy only when they are not the requesting employee's
                        // own user, or when the employee has no user.
                        if (requestSignatureModel.Approved == (byte)SignatureActions.Refuse_The_Request)
                        {
                            if (requesterUserId == null || empLogUserInfo != requesterUserId)
                            {
                                EmailTemplateModel mailBodyReject = MailBody(signatureLink, employeeCode, requestSignatureModel.Approved, UserLoged, overTimeDate, UserProvidRequestLevel, empRepository, emailTemplateRepository);
                                SendMail(UserProvidRequestLevel, mailBodyReject, trackCode.GetValueOrDefault(), requestSignatureModel.OverTimeRequestId, dataThread);
                            }
                        }

                        if (requestSignatureModel.Approved == (byte)SignatureActions.Accepte_The_Request)
                        {
                            if (requesterUserId == null || empLogUserInfo != requesterUserId)
                            {
                                EmailTemplateModel emailTemplateApprove = MailBody(signatureLink, employeeCode, requestSignatureModel.Approved, UserLoged, overTimeDate, UserProvidRequestLevel, empRepository, emailTemplateRepository);
                                SendMail(UserProvidRequestLevel, emailTemplateApprove, trackCode.GetValueOrDefault(), requestSignatureModel.OverTimeRequestId, dataThread);
                            }
                        }

                        // For department approval states 1 and 2, an in-app workflow notification
                        // also goes to the employee's user, if there is one.
                        if (overTimeRequ.DepartmentApproval == 1 || overTimeRequ.DepartmentApproval == 2)
                        {
                            if (employee.UserId > 0)
                            {
                                EmailTemplateModel emailTemplateSignature = MailBody(signatureLink, employeeCode, requestSignatureModel.Approved, UserLoged, overTimeDate, UserProvidRequestLevel, empRepository, emailTemplateRepository);
                                SendWorkFlowNotificationToUser(GetClientDateTime(DateTime.UtcNow), (int)overTimeRequ.OverTimeRequestId.Value, emailTemplateSignature, (int)employee.UserId, dataThread);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception stops the remaining mails in the batch; it is logged with the
                    // thread's captured connection and branch.
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error in Send Mail Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
                }


            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Splits a window into morning and evening minutes using the repository's time boundaries.
        /// It does this first for the requested window, written to overMinutes*, then for the
        /// attendance window, written to attendanceOverMinutes*. The attendance outputs keep the
        /// caller's values when either attendance string is empty.
        /// </summary>
        private static void CakOverTimeMorningAndEvening(ref double attendanceOverMinutesEvening, ref double attendanceOverMinutesMorning, ref double overMinutesEvening, ref double overMinutesMorning, string overTimeTo, string overTimeFrom, OverTimeRequestModel overTimeRequestModel, OvertimeTypeRepository overtimeTypeRepository)
        {
            TimeSpan? eveningOverTime;
            // For a next-day request, 23:59:59 is added to the end before splitting. For example,
            // TimeTo 02:00 becomes 1.01:59:59.
            TimeSpan? timeTo = overTimeRequestModel.IsNextDay ? overTimeRequestModel.TimeTo.Add(new TimeSpan(23, 59, 59)) : overTimeRequestModel.TimeTo;
            var lastMorningOvertimeTime = overtimeTypeRepository.GetTimeMorning(overTimeRequestModel.TimeFrom, timeTo, out eveningOverTime);

            var checkIfHaveToTimeMorning = overtimeTypeRepository.CheckFromAndToTimeMorning(overTimeRequestModel.TimeFrom, overTimeRequestModel.TimeTo);
            var checkIfHaveToTimeEvening = overtimeTypeRepository.CheckFromAndToTimeEvening(overTimeRequestModel.TimeFrom, overTimeRequestModel.TimeTo, out bool checkIfFromTimeEveningIsguarantee);
            OvertimeTypeModel overtimeTypeModel = overtimeTypeRepository.GetById((int)OvertimeType.Morning_Overtime);

            // If a next-day request ends inside the morning range, the minutes from the Morning
            // type's start to TimeTo are added to the morning part.
            if (overTimeRequestModel.IsNextDay && checkIfHaveToTimeMorning)
            {
                var overMinutesEveningStart = overTimeRequestModel.TimeTo - overtimeTypeModel.FromTime;

                lastMorningOvertimeTime += overMinutesEveningStart;
            }
            else if (checkIfFromTimeEveningIsguarantee && checkIfHaveToTimeEvening)
            {
                // If the request starts in a guaranteed evening slot and ends in the evening
                // range, the morning part becomes the full span of the Morning type. For example,
                // 06:00–08:00 gives 120.
                var todMorningLastTime = overtimeTypeModel.ToTime;
                var todMorningLatTime = overtimeTypeModel.FromTime;

                var checkingEveningTimeFrom = todMorningLastTime - todMorningLatTime;

                lastMorningOvertimeTime = checkingEveningTimeFrom;
            }

            // Both parts are rounded to whole minutes; a null part counts as 0.
            overMinutesEvening = eveningOverTime != null ? Math.Round((double)((TimeSpan)eveningOverTime).TotalMinutes) : 0;
            overMinutesMorning = lastMorningOvertimeTime != null ? Math.Round((double)((TimeSpan)lastMorningOvertimeTime).TotalMinutes) : 0;


            if (!String.IsNullOrEmpty(overTimeFrom) && !String.IsNullOrEmpty(overTimeTo))
            {
                TimeSpan? eveningOverTimeAttandence;

                // The attendance strings go through TimeSpan.Parse, which throws FormatException
                // on text that is not a time.
                TimeSpan? lastMorningOvertimeTimeAttandence = overtimeTypeRepository.GetTimeMorning(System.TimeSpan.Parse(overTimeFrom), System.TimeSpan.Parse(overTimeTo), out eveningOverTimeAttandence);
                var checkIfHaveToTimeMorningAttandence = overtimeTypeRepository.CheckFromAndToTimeMorning(System.TimeSpan.Parse(overTimeFrom), System.TimeSpan.Parse(overTimeTo));
                var checkIfHaveToTimeEveningAttandence = overtimeTypeRepository.CheckFromAndToTimeEvening(System.TimeSpan.Parse(overTimeFrom), System.TimeSpan.Parse(overTimeTo), out bool checkIfFromTimeEveningIsguaranteeAttandence);

                if (overTimeRequestModel.IsNextDay && checkIfHaveToTimeMorningAttandence)
                {
                    var overMinutesEveningStart = System.TimeSpan.Parse($"{overTimeTo}") - overtimeTypeModel.FromTime;

                    lastMorningOvertimeTimeAttandence += overMinutesEveningStart;
                }
                else if (checkIfFromTimeEveningIsguaranteeAttandence && checkIfHaveToTimeEveningAttandence)
                {
                    var todMorningLastTime = overtimeTypeModel.ToTime;
                    var todMorningLatTime = overtimeTypeModel.FromTime;

                    var checkingEveningTimeFrom = todMorningLastTime - todMorningLatTime;

                    lastMorningOvertimeTimeAttandence = checkingEveningTimeFrom;
                }

                // A null split result becomes 0 minutes.
                attendanceOverMinutesEvening = Math.Round(eveningOverTimeAttandence.GetValueOrDefault().TotalMinutes);
                attendanceOverMinutesMorning = Math.Round(lastMorningOvertimeTimeAttandence.GetValueOrDefault().TotalMinutes);
            }
        }

        /// <summary>
        /// Writes audit entries on a background thread. Each current final signature of the batch's
        /// requests is compared with its pre-save snapshot. A FinalApproval change is also logged
        /// for requests that now have a non-zero FinalApproval.
        /// </summary>
        private void LogData(List<OverTimeRequestFinalSignatureModel> oldFinalSignaturesLst)
        {
            OverTimeRequestRepository overTimeRequestRepository = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
            OverTimeRequestSignatureRepository repository = new OverTimeRequestSignatureRepository(ConnectionString, CurrentLanguage);
            OverTimeRequestFinalSignatureRepository finalRepository = new OverTimeRequestFinalSignatureRepository(ConnectionString, CurrentLanguage);
            // Request ids are de-duplicated so each request is logged once.
            var overTimeRequestIdLst = oldFinalSignaturesLst.Select(x => x.OverTimeRequestId).Distinct().ToList();
            var logDataThread = GetLogDataThread();

            new Thread(delegate (object t)
            {
                try
                {
                    // Old request data comes from the signature repository's
                    // request-with-signatures query; current rows come from the final signature
                    // repository.
                    var oldRequestsLst = repository.GetRequestWithSigByRequestIdz(overTimeRequestIdLst);
                    var newRequestsLst = finalRepository.GetAllByRequestIdz(overTimeRequestIdLst);

                    List<LoggingModel> logData = new List<LoggingModel>();
                    foreach (var overTimeRequestId in overTimeRequestIdLst)
                    {
                        OverTimeRequestModel oldRequest = oldRequestsLst.FirstOrDefault(p => p.OverTimeRequestId == overTimeRequestId);

                        foreach (var newEntity in newRequestsLst.Where(p => p.OverTimeRequestId == overTimeRequestId).ToList())
                        {
                            // Single needs exactly one pre-save snapshot per current signature
                            // row. Otherwise it throws, the catch logs the error and no audit
                            // entries are written for the batch.
                            OverTimeRequestFinalSignatureModel oldEntity = oldFinalSignaturesLst.Single(p => p.OverTimeRequestFinalSignatureId == newEntity.OverTimeRequestFinalSignatureId);
                            logData.Add(new LoggingModel()
                            {
                                Remarks = "Updating OverTime Request Final Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الموافقة النهائية للعمل الاضافى",
                                AuditType = AuditTypes.OverTimeRequestFinalSignature_Update,
                                OldEntity = oldEntity,
                                NewEntity = newEntity
                            });
                        }

                        // The approval change is always recorded as going from 0 to the current
                        // FinalApproval value.
                        if (oldRequest.FinalApproval != 0)
                        {
                            logData.Add(new LoggingModel()
                            {
                                Remarks = "Updating OverTime Request Final Signatures",
                                RemarksAr = "تعديل اعتمادات طلب الموافقة النهائية للعمل الاضافى",
                                AuditType = AuditTypes.OverTimeRequestFinalSignature_Update,
                                OldEntity = new OverTimeRequestModel() { OverTimeRequestId = overTimeRequestId, FinalApproval = 0 },
                                NewEntity = new OverTimeRequestModel() { OverTimeRequestId = overTimeRequestId, FinalApproval = oldRequest.FinalApproval },
                            });
                        }
                    }

                    LogAsyncThread(logDataThread.HttpContext, logDataThread.UserCode, SystemMenus.OverTimeRequestFinalSignature,
                        logData, logDataThread.ConnectionString, logDataThread.LoggingConnectionString, logDataThread.AppConnectionString,
                        logDataThread.BranchId);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error in Log Data Thread from Menu :OverTimeRequestFinalSignature ", logDataThread.AppConnectionString, logDataThread.BranchId, logDataThread.UserCode);
                }
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Wraps one receiver in a list and hands subject and body to the shared sender, tagged
        /// with this request type, track and request id.
        /// </summary>
        private void SendMail(EmployeeModel employee, EmailTemplateModel emailTemplate, int trackId, long overTimeRequestId, SendEmailDataThread dataThread = null)
        {
            var receivers = new List<EmployeeModel> { employee };
            SendMailWithEmbeddedImagesAsync(RequestTypeEnum, trackId, receivers, null, null, emailTemplate.Subject, emailTemplate.Body, overTimeRequestId, dataThread);
        }

        /// <summary>
        /// Builds the email text. It picks the template by action, using the employee's level. A
        /// given after-track template code replaces it. The body is rendered with Razor from the
        /// template fields, and the subject can get the employee's Arabic or English name appended.
        /// </summary>
        private EmailTemplateModel MailBody(string signatureLink, int employeeCode, byte emptype, EmployeeModel signatoryEmployee, string overTimeDate, EmployeeModel receiverUser, EmployeeRepository empRepository,
            EmailTemplateRepository emailTemplateRepo, int? afterTrackEmailTemplateCode = null)
        {
            var employee = empRepository.GetEmpInfoForEmailTemplate(employeeCode);
            // Any value other than approve or refuse, such as the in-progress step used for the
            // next signer, selects the new-request template.
            var emailTemplateCode = emptype switch
            {
                (byte)SignatureActions.Accepte_The_Request => EmailTemplateCodes.OverTimeRequestFinalSignatureApprove,
                (byte)SignatureActions.Refuse_The_Request => EmailTemplateCodes.OverTimeRequestFinalSignatureReject,
                _ => EmailTemplateCodes.OverTimeRequestFinalNewRequest,
            };
            var emailTemplate = emailTemplateRepo.GetEmailTemplate((int)emailTemplateCode, employee.LevelCode.GetValueOrDefault());
            if (afterTrackEmailTemplateCode != null)
            {
                emailTemplate = emailTemplateRepo.GetById(afterTrackEmailTemplateCode.GetValueOrDefault());
            }

            var templateModel = GetTemplateFields(signatureLink, signatoryEmployee, overTimeDate, receiverUser, employee);

            emailTemplate.Body = emailTemplate.Body.RazorParse(templateModel);

            // An append code other than Arabic or English name still adds a trailing space to the
            // subject.
            if (emailTemplate.SubjectAppendCode != null)
            {
                string emloyeeNameAppend = "";
                switch (emailTemplate.SubjectAppendCode)
                {
                    case (int)SubjectAppendItems.Arabic_Name:
                        emloyeeNameAppend = employee.Arabic_Name;
                        break;
                    case (int)SubjectAppendItems.English_Name:
                        emloyeeNameAppend = employee.English_Name;
                        break;
                    default:
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + " " + emloyeeNameAppend;
            }

            return emailTemplate;
        }

        /// <summary>
        /// A null signatory or receiver gives empty name fields instead of failing.
        /// </summary>
        private static OverTimeRequestFields GetTemplateFields(string signatureLink, EmployeeModel signatoryEmployee, string overTimeDate, EmployeeModel receiverUser, EmployeeModel employee)
        {
            OverTimeRequestFields templateModel = new OverTimeRequestFields
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr,
                RequestDate = overTimeDate,
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name,
                ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name,

                SignatureLink = signatureLink
            };
            return templateModel;
        }

        public ActionResult Details(long id)
        {
            // Details uses the add permission and the request repository's final-details query,
            // and returns a partial view for Ajax calls.
            if (!CheckAuthorization((int)UserAuthorization.OverTimeRequestFinalSignature_Add))
            {
                return View(UnAuthorized);
            }
            OverTimeRequestRepository repo = new OverTimeRequestRepository(ConnectionString, CurrentLanguage);
            var model = repo.GetFinalDetailsById(id);

            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        /// <summary>
        /// Sends the mobile push notifications on a background thread. One shared notification
        /// object is filled in and sent for each queued row in turn, so the rows are handled one
        /// after another.
        /// </summary>
        private void SendFirebaseNotification(List<OverTimeFinalSendMailThread> overTimeSendMailThread)
        {
            var firebaseNotification = new FirebaseNotificationCommenModel();

            firebaseNotification.RequestType = RequestTypeInt;
            firebaseNotification.ConnectionString = ConnectionString;
            firebaseNotification.CurrentLanguage = CurrentLanguage;
            firebaseNotification.CurrentUserCode = CurrentUser.UserCode;
            var dataThread = GetSendEmailDataThread();

            new Thread(delegate (object t)
            {
              try
              {
                int notificationTemplateType = 0;

                foreach (var overtimeLog in overTimeSendMailThread)
                {
                    firebaseNotification.NextUserId = overtimeLog.NextUserId;
                    firebaseNotification.AddBy = overtimeLog.OverTimeRequest.RecordAddBy;
                    firebaseNotification.EmployeeCode = overtimeLog.OverTimeRequest.EmployeeId;
                    firebaseNotification.RequestDate = overtimeLog.OverTimeRequest.RequestDate;
                    firebaseNotification.TrackCode = overtimeLog.OverTimeRequest.FinalApprovalTrackCode.GetValueOrDefault();


                    #region get notification template type
                    // Each row starts with the previous row's template code, so a row matching
                    // none of the branches below, such as a send-back, reuses it; for the first
                    // row that code is 0.
                    firebaseNotification.NotificationTemplateCode = notificationTemplateType;
                    if (overtimeLog.NextUserId == 0)
                    {
                        // With no next user, the request is treated as fully approved and the
                        // approved template wins over the signer's action.
                        firebaseNotification.NotificationTemplateCode = notificationTemplateType = (int)MobileNotificationTemplateCodes.OverTimeFinalRequestApproved;
                    }
                    else if (overtimeLog.RequestSignatureModel.Approved == (int)SignatureActions.Accepte_The_Request)
                    {
                        firebaseNotification.NotificationTemplateCode = notificationTemplateType = (int)MobileNotificationTemplateCodes.OverTimeFinalApprove;
                    }
                    else if (overtimeLog.RequestSignatureModel.Approved == (int)SignatureActions.Refuse_The_Request)
                    {
                        firebaseNotification.NotificationTemplateCode = notificationTemplateType = (int)MobileNotificationTemplateCodes.OverTimeFinalReject;
                    }
                    #endregion get notification template type

                    firebaseNotification.FirebaseRequestDataModel = new FirebaseRequestDataModel()
                    {
                        RequestId = overtimeLog.OverTimeRequest.OverTimeRequestId.GetValueOrDefault(),
                        SignatureId = overtimeLog.NextSignId,
                        StepNumber = overtimeLog.StepNumber,
                        RequestStatus = ((int)overtimeLog.NextUserId) > 0 ? (byte)SignatureStep.In_progress : overtimeLog.RequestSignatureModel.Approved,
                        RequestType = RequestTypeInt
                    };
                    firebaseNotification.SignatureLink = overtimeLog.SignatureLink;

                    firebaseNotification.MobileNotificationTemplateModel = GetNotificationFieldForRequest(overtimeLog.OverTimeRequest, firebaseNotification);

                    SendFirebaseNotificationSig(firebaseNotification);
                }
              }
              catch (Exception ex)
              {
                  LogInterface.WriteLogThread(ex.ToString(), LogInterface.LogCategory.Error, "Error in Send Firebase Notification Thread ", dataThread.AppConnectionString, dataThread.BranchId, dataThread.UserCode);
              }
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Fills the push template for one request. The receiver name is the next signer's, or the
        /// requesting employee's when there is no next signer. Both the English and Arabic bodies
        /// are rendered with the same fields.
        /// </summary>
        private MobileNotificationTemplateModel GetNotificationFieldForRequest(OverTimeRequestModel overTimeRequest, FirebaseNotificationCommenModel firebaseNotification)
        {
            EmployeeRepository empRepository = new EmployeeRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);

            var employee = empRepository.GetEmpInfoForEmailTemplate(overTimeRequest.EmployeeId);
            var currentUser = empRepository.GetEmployeeByUserType(0, (int)UserType.Employee, firebaseNotification.CurrentUserCode);
            var requestEmployee = empRepository.GetEmpMiniInfo(overTimeRequest.EmployeeId);

            MobileNotificationTemplateRepository templateRepo = new MobileNotificationTemplateRepository(firebaseNotification.ConnectionString, firebaseNotification.CurrentLanguage);
            MobileNotificationTemplateModel templateModel = templateRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType);

            EmployeeModel nextUserModel;
            if (firebaseNotification.NextUserId != 0)
            {
                nextUserModel = empRepository.GetEmployeeByUserType(0, (int)UserType.Employee, firebaseNotification.NextUserId);
            }
            else
            {
                nextUserModel = employee;
            }
            string overTimeDate = overTimeRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd");

            var templateFields = GetTemplateFields(firebaseNotification.SignatureLink, currentUser, overTimeDate, nextUserModel, employee);

            templateModel.Body = templateModel.Body.RazorParse(templateFields);
            templateModel.Arabic_Body = templateModel.Arabic_Body.RazorParse(templateFields);

            return templateModel;
        }

    }
}
