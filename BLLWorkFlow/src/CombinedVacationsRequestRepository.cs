using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The vacation requests.
    /// </summary>
    public class CombinedVacationsRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public CombinedVacationsRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// The combined request whose id (its unit number) is given, with its vacation lines (GetBylongId).
        /// </summary>
        public CombinedVacationsRequestModel GetDetailsById(long id)
        {
            return GetBylongId(id);
        }

        /// <summary>
        /// The combined request of this unit number for the audit log, as GetBylongId gives it.
        /// </summary>
        public CombinedVacationsRequestModel GetByIdForLog(long unitNumber)
        {
            return GetBylongId(unitNumber);
        }

        /// <summary>
        /// The combined request of this unit number, as GetBylongId gives it.
        /// </summary>
        public CombinedVacationsRequestModel GetDetailByUnitNumber(long unitNumber)
        {
            return GetBylongId(unitNumber);
        }

        /// <summary>
        /// The combined request of this unit number: its first vacation row as the request, spanning
        /// from the earliest to the latest day of its rows, and every row as a vacation line; with the
        /// track, the replacement employee's name and whether any signer has acted. Null when the unit
        /// has no rows.
        /// </summary>
        public CombinedVacationsRequestModel GetBylongId(long unitNumber)
        {
            var rows = _dbContext.WF_VacationRequest.Include(p => p.VacationType).Include(p => p.WF_Track)
                .Where(p => p.UnitNumber == unitNumber).OrderBy(p => p.VacationRequestId).ToList();
            if (!rows.Any())
                return null;

            var model = Mapper.Map<WF_VacationRequest, CombinedVacationsRequestModel>(rows[0]);
            model.CombinedVacationsRequestDetails = Mapper.Map<List<WF_VacationRequest>, List<CombinedVacationsRequestDetailModel>>(rows);
            model.FromDate = rows.Min(p => p.FromDate);
            model.ToDate = rows.Max(p => p.ToDate);
            model.SumDaysCount = rows.Sum(p => p.DaysCount);
            model.VacationTypeName = string.Join(", ", rows.Select(p => p.VacationType.Name).Distinct());
            model.VacationTypeNameAr = string.Join(", ", rows.Select(p => p.VacationType.Arabic_Name).Distinct());
            model.TrackName = LanguageId == Languages.Arabic ? rows[0].WF_Track.TrackName : rows[0].WF_Track.TrackNameEn;
            model.TrackIsOrdered = rows[0].WF_Track.IsOrdered;

            var requestIdz = rows.Select(p => p.VacationRequestId).ToList();
            model.HaveAnyApproval = _dbContext.WF_VacationRequestSignature.Any(p => requestIdz.Contains(p.VacationRequestId)
                                                                                    && (p.Approved == (int)RequestStatus.Approved || p.Approved == (int)RequestStatus.Refused));
            if (model.ReplacementEmployeeCode.HasValue)
                model.RepacementName = _dbContext.Employees.Where(p => p.EmployeeCode == model.ReplacementEmployeeCode)
                    .Select(p => LanguageId == Languages.Arabic ? p.Arabic_Name : p.Name).FirstOrDefault();
            return model;
        }

        /// <summary>
        /// The vacation rows of the unit number, each as a request.
        /// </summary>
        public List<CombinedVacationsRequestModel> GetVacationsByUnitNumber(double unitNumber)
        {
            var unit = (int)unitNumber;
            return Mapper.Map<List<WF_VacationRequest>, List<CombinedVacationsRequestModel>>(_dbContext.WF_VacationRequest.Where(p => p.UnitNumber == unit).ToList());
        }

        /// <summary>
        /// The vacation rows of all the unit numbers, each as a request.
        /// </summary>
        public List<CombinedVacationsRequestModel> GetVacationsByUnitNumberLst(List<double> unitNumbers)
        {
            var units = unitNumbers.Select(p => (int)p).ToList();
            return Mapper.Map<List<WF_VacationRequest>, List<CombinedVacationsRequestModel>>(_dbContext.WF_VacationRequest.Where(p => units.Contains(p.UnitNumber)).ToList());
        }

        /// <summary>
        /// True when the employee has a leave transaction whose days overlap the days of any of the
        /// vacation lines.
        /// </summary>
        public bool CheckDuplicateLeaveTransactionForListDetailsVacation(List<CombinedVacationsRequestDetailModel> details, int employeeId)
        {
            foreach (var detail in details)
            {
                var fromDay = detail.FromDate.Date;
                var toDay = detail.ToDate.Date;
                if (_dbContext.LeaveTransactions.Any(p => p.EmployeeCode == employeeId && DbFunctions.TruncateTime(p.FromDate) <= toDay && DbFunctions.TruncateTime(p.ToDate) >= fromDay))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The days the employee has already asked for in vacations of this collect code: the
        /// requests that are neither cancelled nor refused.
        /// </summary>
        public double GetVacationCount(int employeeCode, byte vacationCollectCode)
        {
            return _dbContext.WF_VacationRequest
                .Where(p => p.EmployeeId == employeeCode && !p.Canceled && p.DepartmentApproval != (int)RequestStatus.Refused)
                .Where(p => p.VacationType.VacationCollectCode == vacationCollectCode)
                .Select(p => (double?)p.DaysCount)
                .Sum() ?? 0;
        }

        /// <summary>
        /// The employee's vacation request by time (one with a time window) on from..to, neither cancelled nor
        /// refused, or null. A to before from (no end date) means the day of from.
        /// </summary>
        public CombinedVacationsRequestModel CheckIfEmpHaveVacationByTime(int employeeId, DateTime from, DateTime to)
        {
            var fromDay = from.Date;
            var toDay = to < from ? fromDay : to.Date;
            var row = _dbContext.WF_VacationRequest.FirstOrDefault(p => p.EmployeeId == employeeId && !p.Canceled && p.DepartmentApproval != (int)RequestStatus.Refused
                                                          && p.TimeFrom != null && p.TimeTo != null
                                                          && DbFunctions.TruncateTime(p.FromDate) <= toDay && DbFunctions.TruncateTime(p.ToDate) >= fromDay);
            return row == null ? null : Mapper.Map<WF_VacationRequest, CombinedVacationsRequestModel>(row);
        }

        /// <summary>
        /// True when the employee has a vacation request, neither cancelled nor refused, whose days
        /// overlap the period from..to.
        /// </summary>
        public bool CheckEmpHaveVacationRequestInDate(DateTime from, DateTime to, int employeeId)
        {
            var fromDay = from.Date;
            var toDay = to.Date;
            return _dbContext.WF_VacationRequest.Any(p => p.EmployeeId == employeeId && !p.Canceled && p.DepartmentApproval != (int)RequestStatus.Refused
                                                          && DbFunctions.TruncateTime(p.FromDate) <= toDay && DbFunctions.TruncateTime(p.ToDate) >= fromDay);
        }

        /// <summary>
        /// For a resignation on from..to: true when the employee has a vacation request, neither
        /// cancelled nor refused, that overlaps the period or runs past it.
        /// </summary>
        public bool CheckEmpHaveVacationRequestInDateForResignation(DateTime from, DateTime to, int employeeId)
        {
            var fromDay = from.Date;
            return _dbContext.WF_VacationRequest.Any(p => p.EmployeeId == employeeId && !p.Canceled && p.DepartmentApproval != (int)RequestStatus.Refused
                                                          && DbFunctions.TruncateTime(p.ToDate) >= fromDay);
        }

        /// <summary>
        /// True while any vacation request on the track is still pending department approval.
        /// </summary>
        public bool CheckHavePendingRequestByTrackId(int trackId)
        {
            return _dbContext.WF_VacationRequest.Any(w => w.TrackCode == trackId && w.DepartmentApproval == (int)RequestStatus.Pending);
        }

        #region Listing

        /// <summary>
        /// A page of the combined requests (the first vacation row of each unit number) added by the
        /// users linked to the same employees as the searching user, newest first unless the caller sorts.
        /// </summary>
        public PagingResult<CombinedVacationsRequestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest)
        {
            if (pagingRequest.Sort == null)
                pagingRequest.Sort = new[] { new SortObject { ColumnName = "AddDate", SortDirection = SortDirection.Descending } };

            var employeeCodeLst = _dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == searchModel.SrchUserId).Select(p => p.EmployeeCode).ToList();
            var securityUserLst = _dbContext.SecurityUsers.Where(p => employeeCodeLst.Contains(p.EmployeeCode.Value)).Select(p => p.SecurityUserCode);
            var rows = _dbContext.WF_VacationRequest.AsQueryable();
            var query = rows.Where(p => (p.AddBy == searchModel.SrchUserId || securityUserLst.Contains(p.AddBy))
                                        && !rows.Any(q => q.UnitNumber == p.UnitNumber && q.VacationRequestId < p.VacationRequestId))
                .WhereIf(searchModel.SrchFromDate.HasValue, p => p.AddDate >= searchModel.SrchFromDate)
                .WhereIf(searchModel.SrchToDate.HasValue, p => p.AddDate <= searchModel.SrchToDate)
                .WhereIf(searchModel.SrchMainType.HasValue, p => p.MainType == searchModel.SrchMainType)
                .WhereIf(searchModel.SrchEmployeeId.HasValue, p => p.EmployeeId == searchModel.SrchEmployeeId);
            int count = query.Count();
            if (count == 0)
                return new PagingResult<CombinedVacationsRequestModel>();
            return query.Select(p => new CombinedVacationsRequestModel
            {
                VacationRequestId = p.VacationRequestId,
                UnitNumber = p.UnitNumber,
                EmployeeId = p.EmployeeId,
                EmployeeName = LanguageId == Languages.Arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                AddDate = p.AddDate,
                AddBy = p.AddBy,
                FromDate = rows.Where(q => q.UnitNumber == p.UnitNumber).Min(q => q.FromDate),
                ToDate = rows.Where(q => q.UnitNumber == p.UnitNumber).Max(q => q.ToDate),
                SumDaysCount = rows.Where(q => q.UnitNumber == p.UnitNumber).Sum(q => q.DaysCount),
                DepartmentApproval = (byte)p.DepartmentApproval,
                HRApproval = p.HRApproval,
                MainType = p.MainType,
                Canceled = p.Canceled,
                CancelRequestNumber = p.CancelRequestNumber,
                TrackCode = p.TrackCode,
                TrackName = LanguageId == Languages.Arabic ? p.WF_Track.TrackName : p.WF_Track.TrackNameEn,
                HaveAnyApproval = _dbContext.WF_VacationRequestSignature.Any(s => s.WF_VacationRequest.UnitNumber == p.UnitNumber
                                                                                  && (s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.Refused))
            }).ToPagingResult(pagingRequest, count);
        }

        /// <summary>
        /// The days the employee has asked for, in requests of this collect code still pending department approval.
        /// </summary>
        public double GetPendingVacationRequest(int employeeCode, byte? vacationCollectCode)
        {
            return _dbContext.WF_VacationRequest
                .Where(p => p.EmployeeId == employeeCode && !p.Canceled && p.MainType == 0 && p.DepartmentApproval == (int)RequestStatus.Pending
                            && p.VacationType.VacationCollectCode == vacationCollectCode)
                .Select(p => (double?)p.DaysCount).Sum() ?? 0;
        }

        #endregion

        #region Saving

        /// <summary>
        /// The unit number a new combined request takes: one over the highest given.
        /// </summary>
        public long GetMaxUnitNumber()
        {
            return (_dbContext.WF_VacationRequest.Max(p => (int?)p.UnitNumber) ?? 0) + 1;
        }

        /// <summary>
        /// Adds the vacation line the model holds as a vacation row of its unit; returns its id.
        /// </summary>
        public long Add(CombinedVacationsRequestModel model, List<long> vacationRequestIdz, bool isAdd)
        {
            var entity = Mapper.Map<CombinedVacationsRequestModel, WF_VacationRequest>(model);
            entity.VacationRequestId = 0;
            _dbContext.WF_VacationRequest.Add(entity);
            OperationResult += _dbContext.SaveChanges();
            return entity.VacationRequestId;
        }

        /// <summary>
        /// Writes the vacation line the model holds over its vacation row; a line without a row (added
        /// while editing) is added, and the model takes its id.
        /// </summary>
        public void Edit(CombinedVacationsRequestModel model)
        {
            var entity = model.VacationRequestId.HasValue ? _dbContext.WF_VacationRequest.SingleOrDefault(p => p.VacationRequestId == model.VacationRequestId) : null;
            if (entity == null)
            {
                model.VacationRequestId = Add(model, null, false);
                return;
            }
            var addDate = entity.AddDate;
            var addBy = entity.AddBy;
            Mapper.Map(model, entity);
            entity.AddDate = addDate;
            entity.AddBy = addBy;
            _dbContext.Entry(entity).State = EntityState.Modified;
            OperationResult += _dbContext.SaveChanges();
        }

        /// <summary>
        /// Deletes the rows of the unit that the save did not keep, with their signatures; true when
        /// some were deleted.
        /// </summary>
        public bool DeleteVacationAndSigNotFound(long unitNumber, List<long> vacationRequestIdz)
        {
            var removed = _dbContext.WF_VacationRequest.Where(p => p.UnitNumber == unitNumber && !vacationRequestIdz.Contains(p.VacationRequestId)).ToList();
            if (!removed.Any())
                return false;
            var removedIdz = removed.Select(p => p.VacationRequestId).ToList();
            _dbContext.WF_VacationRequestSignature.RemoveRange(_dbContext.WF_VacationRequestSignature.Where(p => removedIdz.Contains(p.VacationRequestId)));
            _dbContext.WF_VacationRequest.RemoveRange(removed);
            OperationResult += _dbContext.SaveChanges();
            return true;
        }

        /// <summary>
        /// Deletes the combined request (its unit number) with its signatures; the requests it was
        /// cancelling are no longer cancelled.
        /// </summary>
        public void Delete(long unitNumber)
        {
            var rows = _dbContext.WF_VacationRequest.Where(p => p.UnitNumber == unitNumber).ToList();
            var rowIdz = rows.Select(p => p.VacationRequestId).ToList();
            var cancelledIdz = rows.Where(p => p.CancelRequestNumber.HasValue).Select(p => p.CancelRequestNumber.Value).ToList();
            foreach (var cancelled in _dbContext.WF_VacationRequest.Where(p => cancelledIdz.Contains(p.VacationRequestId)).ToList())
            {
                cancelled.Canceled = false;
                _dbContext.Entry(cancelled).State = EntityState.Modified;
            }
            _dbContext.WF_VacationRequestSignature.RemoveRange(_dbContext.WF_VacationRequestSignature.Where(p => rowIdz.Contains(p.VacationRequestId)));
            _dbContext.WF_VacationRequest.RemoveRange(rows);
            OperationResult += _dbContext.SaveChanges();
        }

        /// <summary>
        /// Adds the cancel request of the vacation row model.CancelRequestNumber (a row of the model's
        /// unit with main type 1) and marks that row cancelled; returns the new row's id.
        /// </summary>
        public long CancelVacation(CombinedVacationsRequestModel model)
        {
            var cancelled = _dbContext.WF_VacationRequest.Single(p => p.VacationRequestId == model.CancelRequestNumber);
            cancelled.Canceled = true;
            _dbContext.Entry(cancelled).State = EntityState.Modified;
            return Add(model, null, true);
        }

        /// <summary>
        /// True when a vacation row has this id.
        /// </summary>
        public bool CheckVacationRequestIdIsFound(long? vacationRequestId)
        {
            return _dbContext.WF_VacationRequest.Any(p => p.VacationRequestId == vacationRequestId);
        }

        #endregion

        #region Validation

        // The requests of the employee that count: not cancelled, not refused and not of this unit.
        private IQueryable<WF_VacationRequest> OtherRequests(int employeeId, long unitNumber)
        {
            return _dbContext.WF_VacationRequest.Where(p => p.EmployeeId == employeeId && p.UnitNumber != unitNumber && !p.Canceled && p.MainType == 0
                                                            && p.DepartmentApproval != (int)RequestStatus.Refused);
        }

        /// <summary>
        /// True when any of the vacation types takes its days from the fourth balance (collect code 4).
        /// </summary>
        public bool CheckAnyVacationTypeIsFourth(List<byte> vacationTypeIdz)
        {
            return _dbContext.VacationTypes.Any(p => vacationTypeIdz.Contains(p.VacationCode) && p.VacationCollectCode == 4);
        }

        /// <summary>
        /// True (with errorMessage) when the employee has a fingerprint request, neither cancelled nor
        /// refused, on a day of the period.
        /// </summary>
        public bool CheckEmpHaveConflictRequestInDate(DateTime from, DateTime to, int employeeId, ref string errorMessage)
        {
            var fromDay = from.Date;
            var toDay = to.Date;
            bool conflict = _dbContext.WF_FingerPrintRequest.Any(p => p.EmployeeId == employeeId && p.MainType == 0 && p.DepartmentApproval != (int)RequestStatus.Refused
                                                                      && DbFunctions.TruncateTime(p.RequestDate) >= fromDay && DbFunctions.TruncateTime(p.RequestDate) <= toDay);
            if (conflict)
                errorMessage = CombinedVacationsRequestRes.MsgEmployeeHaveConflictRequestInDate;
            return conflict;
        }

        /// <summary>
        /// The vacation type's submission window: a request must come at least SubmitBeforRequestDate
        /// days before its first day, and at most SubmitAfterRequestDate days after it.
        /// </summary>
        public bool ValidateSubmitRequestBeforeAfterRequestDate(CombinedVacationsRequestDetailModel item, ref string errorMessage)
        {
            var type = _dbContext.VacationTypes.Single(p => p.VacationCode == item.VacationTypeId);
            var daysBefore = (item.FromDate.Date - DateTime.Today).Days;
            if (type.SubmitBeforRequestDate.GetValueOrDefault() > 0 && daysBefore < type.SubmitBeforRequestDate)
            {
                errorMessage = string.Format(CombinedVacationsRequestRes.MsgSubmitRequestBeforeDays, type.SubmitBeforRequestDate);
                return false;
            }
            if (type.SubmitAfterRequestDate.HasValue && -daysBefore > type.SubmitAfterRequestDate)
            {
                errorMessage = string.Format(CombinedVacationsRequestRes.MsgSubmitRequestAfterDays, type.SubmitAfterRequestDate);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A vacation type with a yearly repeat count may be asked for that many times in the year of the vacation.
        /// </summary>
        public bool VacationTypeValidation(VacationTypeModel vacationType, CombinedVacationsRequestDetailModel item, CombinedVacationsRequestModel model, ref string errorMessage)
        {
            if (vacationType.RepeatVacationYearlyCount > 0)
            {
                var year = item.FromDate.Year;
                int taken = OtherRequests(model.EmployeeId, model.UnitNumber).Count(p => p.VacationTypeId == item.VacationTypeId && p.FromDate.Value.Year == year);
                if (taken >= vacationType.RepeatVacationYearlyCount)
                {
                    errorMessage = string.Format(CombinedVacationsRequestRes.MsgVacationTypeRepeatYearlyCount, vacationType.RepeatVacationYearlyCount);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The days of the line, with the days still pending in other requests of the same balance, must
        /// fit in the employee's balance of that collect code (1, 2, 3 or 8) from the configured source
        /// (WFVacationBalanceSource 77: the vacation dues, 78: the vacation balances). Other collect codes
        /// and sources are not checked.
        /// </summary>
        public bool BalanceValidation(CombinedVacationsRequestDetailModel item, CombinedVacationsRequestModel model, byte vacationCollectCode, VacationDueRepository vacDueRepository, ref string errorMessage)
        {
            if (vacationCollectCode != 1 && vacationCollectCode != 2 && vacationCollectCode != 3 && vacationCollectCode != 8)
                return true;
            int balanceSource = Convert.ToInt32(AppBranchProperties.GetConfigParameter("WFVacationBalanceSource").ConfigValue);
            double balance;
            if (balanceSource == 77)
                balance = vacDueRepository.GetEmployeeVacationDueSeperated(model.EmployeeId, model.AddDate, model.AddDateHijri, vacationCollectCode, item.FromDate, item.FromDateHijri, item.ToDate, item.ToDateHijri);
            else if (balanceSource == 78)
                balance = vacDueRepository.GetEmployeeVacationBalance(vacDueRepository.GetEmployeeVacationBalances(model.EmployeeId), model.AddDate, model.AddDateHijri, vacationCollectCode, item.FromDate, item.FromDateHijri,
                    item.ToDate, item.ToDateHijri, Convert.ToInt32(AppBranchProperties.GetConfigParameter("WFMonthOfEndYear").ConfigValue));
            else
                return true;

            double pending = OtherRequests(model.EmployeeId, model.UnitNumber)
                .Where(p => p.DepartmentApproval == (int)RequestStatus.Pending && p.VacationType.VacationCollectCode == vacationCollectCode)
                .Select(p => (double?)p.DaysCount).Sum() ?? 0;
            if (item.DaysCount + pending > balance)
            {
                errorMessage = CombinedVacationsRequestRes.MsgEmployeeBalanceNotEnough;
                return false;
            }
            return true;
        }

        /// <summary>
        /// A line of the fourth balance (collect code 4) takes days that approved compensation requests
        /// for a day of rest gave the employee and no other such vacation has taken.
        /// </summary>
        public bool CheckCompensationDateValidation(CombinedVacationsRequestDetailModel item, CombinedVacationsRequestModel model, byte vacationCollectCode, ref string errorMessage)
        {
            if (vacationCollectCode != 4)
                return true;
            int compensated = _dbContext.WF_CompensationRequestForADayOfRest.Count(p => p.EmployeeCode == model.EmployeeId && p.MainType == 0 && p.DepartmentApproval == (int)RequestStatus.Approved);
            double taken = OtherRequests(model.EmployeeId, model.UnitNumber).Where(p => p.VacationType.VacationCollectCode == 4).Select(p => (double?)p.DaysCount).Sum() ?? 0;
            if (taken + item.DaysCount > compensated)
            {
                errorMessage = CombinedVacationsRequestRes.MsgCompensationVacationWithoutBalance;
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when the employee has a leave transaction whose days overlap the request's days.
        /// </summary>
        public bool CheckDuplicateLeaveTransaction(CombinedVacationsRequestModel model)
        {
            var fromDay = model.FromDate.GetValueOrDefault().Date;
            var toDay = model.ToDate.GetValueOrDefault().Date;
            return _dbContext.LeaveTransactions.Any(p => p.EmployeeCode == model.EmployeeId && DbFunctions.TruncateTime(p.FromDate) <= toDay && DbFunctions.TruncateTime(p.ToDate) >= fromDay);
        }

        /// <summary>
        /// True when the lines of the request do not all fall in the month of its first line.
        /// </summary>
        public bool CheckDifferentMonth(CombinedVacationsRequestModel model)
        {
            var first = model.CombinedVacationsRequestDetails[0].FromDate;
            return model.CombinedVacationsRequestDetails.Any(p => p.FromDate.Year != first.Year || p.FromDate.Month != first.Month
                                                                  || p.ToDate.Year != first.Year || p.ToDate.Month != first.Month);
        }

        /// <summary>
        /// The days of the employee's other requests of the request's vacation type that fall in the period.
        /// </summary>
        public int GetTotalVacationRequestCountDate(CombinedVacationsRequestModel model, DateTime from, DateTime to)
        {
            var rows = OtherRequests(model.EmployeeId, model.UnitNumber)
                .Where(p => p.VacationTypeId == model.VacationTypeId && p.FromDate <= to && p.ToDate >= from)
                .Select(p => new { p.FromDate, p.ToDate }).ToList();
            return rows.Sum(p => ((p.ToDate.Value > to ? to : p.ToDate.Value).Date - (p.FromDate.Value < from ? from : p.FromDate.Value).Date).Days + 1);
        }

        /// <summary>
        /// True when two lines of the request overlap.
        /// </summary>
        public bool CheckDuplicateVacationListRequest(CombinedVacationsRequestModel model, List<CombinedVacationsRequestDetailModel> details)
        {
            for (int i = 0; i < details.Count; i++)
                for (int j = i + 1; j < details.Count; j++)
                    if (details[i].FromDate.Date <= details[j].ToDate.Date && details[j].FromDate.Date <= details[i].ToDate.Date)
                        return true;
            return false;
        }

        /// <summary>
        /// True when another request of the employee overlaps the request's days.
        /// </summary>
        public bool CheckDuplicateVacationRequest(CombinedVacationsRequestModel model)
        {
            return Overlaps(OtherRequests(model.EmployeeId, model.UnitNumber), model);
        }

        /// <summary>
        /// True when the replacement employee has a request that overlaps the request's days.
        /// </summary>
        public bool CheckDuplicateReplacementRequest(CombinedVacationsRequestModel model)
        {
            return Overlaps(OtherRequests(model.ReplacementEmployeeCode.GetValueOrDefault(), model.UnitNumber), model);
        }

        /// <summary>
        /// True when the replacement employee has a leave transaction that overlaps the request's days.
        /// </summary>
        public bool CheckDuplicateReplacementVacation(CombinedVacationsRequestModel model)
        {
            var fromDay = model.FromDate.GetValueOrDefault().Date;
            var toDay = model.ToDate.GetValueOrDefault().Date;
            return _dbContext.LeaveTransactions.Any(p => p.EmployeeCode == model.ReplacementEmployeeCode && DbFunctions.TruncateTime(p.FromDate) <= toDay && DbFunctions.TruncateTime(p.ToDate) >= fromDay);
        }

        private static bool Overlaps(IQueryable<WF_VacationRequest> requests, CombinedVacationsRequestModel model)
        {
            var fromDay = model.FromDate.GetValueOrDefault().Date;
            var toDay = model.ToDate.GetValueOrDefault().Date;
            return requests.Any(p => DbFunctions.TruncateTime(p.FromDate) <= toDay && DbFunctions.TruncateTime(p.ToDate) >= fromDay);
        }

        #endregion

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
