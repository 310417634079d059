/*
 * Manages overtime requests that come from the attendance integration, kept in their own table
 * with their own signatures. Rows added together share a unit number; GetMaxUnutNumber gives the
 * next one, and GetTotalCost and GetOverTimeRequestEmployees read a group back by it. Before
 * adding, the CheckDuplicate methods compare an employee's other open requests of that day by
 * hours and by count. A cancel request closes the request it cancels, and deleting the cancel
 * request reopens it. Every method works through one owned context and saves at its end.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The overtime requests received from the attendance integration.
    /// </summary>
    public class OverTimeSymphonyRequestRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// Owned by this repository and disposed in Dispose; CancelOverTime relies on it being
        /// shared, since the Closed change is saved by Add.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public OverTimeSymphonyRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// The employee's overtime requests from the attendance integration on that day become
        /// day-off overtime (overtime type 2), as the day became the employee's day off.
        /// </summary>
        public void ChangeSymphonyOvertimeTypeToDayOff(DateTime? requestDate, int employeeId)
        {
            // A null date becomes the default DateTime, so only requests stored on that day would
            // match.
            var day = requestDate.GetValueOrDefault().Date;
            // TruncateTime compares the stored request date by day only, ignoring its time.
            var requests = _dbContext.WF_OverTimeSymphonyRequest.Where(p => p.EmployeeId == employeeId && DbFunctions.TruncateTime(p.RequestDate) == day).ToList();
            foreach (var request in requests)
            {
                request.OvertimeTypeCode = DayOffOvertimeTypeCode;
                _dbContext.Entry(request).State = EntityState.Modified;
            }
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// The requests the user added, newest first unless the grid sorts otherwise.
        /// </summary>
        public PagingResult<OverTimeSymphonyRequestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest)
        {
            // Without a sort from the grid, the newest added rows come first.
            if (pagingRequest.Sort == null)
            {
                pagingRequest.Sort = new[] {
                        new SortObject { ColumnName = "RecordAddDate", SortDirection = SortDirection.Descending }
                    };
            }
            // Only the user's own added requests are listed; each WhereIf adds its filter just
            // when that search value is given.
            var requests = _dbContext.WF_OverTimeSymphonyRequest.Where(p => p.RecordAddBy == searchModel.SrchUserId)
                .WhereIf(searchModel.SrchMainType.HasValue, p => p.MainType == searchModel.SrchMainType)
                .WhereIf(searchModel.SrchFromDate.HasValue, p => p.RecordAddDate >= searchModel.SrchFromDate)
                .WhereIf(searchModel.SrchToDate.HasValue, p => p.RecordAddDate <= searchModel.SrchToDate)
                .WhereIf(searchModel.SrchEmployeeId.HasValue, p => p.EmployeeId == searchModel.SrchEmployeeId);
            // The total is counted before paging; with none, an empty result is returned without
            // running the projection.
            var recordsTotal = requests.Count();
            if (recordsTotal == 0)
                return new PagingResult<OverTimeSymphonyRequestModel>();

            // Employee name and status name come from subqueries in the current language.
            // HaveAnyApproval is true once any signature is accepted (1) or refused (2). A null
            // request date shows as DateTime.MinValue.
            return requests.Select(p => new OverTimeSymphonyRequestModel
            {
                OverTimeRequestId = p.OverTimeRequestId,
                EmployeeId = p.EmployeeId,
                EmployeeName = _dbContext.Employees.Where(e => e.EmployeeCode == p.EmployeeId).Select(e => LanguageId == Languages.Arabic ? e.Arabic_Name : e.Name).FirstOrDefault(),
                GenderCode = p.GenderCode,
                RequestTypeCode = p.RequestTypeCode,
                RequestDate = p.RequestDate ?? DateTime.MinValue,
                RecordAddDate = p.RecordAddDate,
                RecordAddBy = p.RecordAddBy,
                SectionCodeRequest = p.SectionCodeRequest,
                EventName = p.EventName,
                TimeFrom = p.TimeFrom,
                TimeTo = p.TimeTo,
                Cost = p.Cost,
                DepartmentApproval = (byte)p.DepartmentApproval,
                DepartmentApprovalName = _dbContext.WF_RequestStatus.Where(r => r.RequestStatusCode == p.DepartmentApproval).Select(r => LanguageId == Languages.Arabic ? r.RequestStatusName : r.RequestStatusNameEn).FirstOrDefault(),
                MainType = p.MainType,
                Closed = p.Closed,
                UnitNumber = p.UnitNumber,
                HaveAnyApproval = _dbContext.WF_OverTimeSymphonyRequestSignature.Any(s => s.OverTimeRequestId == p.OverTimeRequestId && (s.Approved == 1 || s.Approved == 2))
            }).ToPagingResult(pagingRequest, recordsTotal);
        }

        public OverTimeSymphonyRequestModel GetById(long id)
        {
            return Mapper.Map<WF_OverTimeSymphonyRequest, OverTimeSymphonyRequestModel>(_dbContext.WF_OverTimeSymphonyRequest.Single(p => p.OverTimeRequestId == id));
        }

        /// <summary>
        /// Same data as GetById, read for logging.
        /// </summary>
        public OverTimeSymphonyRequestModel GetByIdForLogData(long id)
        {
            return GetById(id);
        }

        /// <summary>
        /// The request with whether any signer has approved or refused it.
        /// </summary>
        public OverTimeSymphonyRequestModel GetDetailsById(long id)
        {
            var model = GetById(id);
            // Same approval test as the list: any signature accepted (1) or refused (2).
            model.HaveAnyApproval = _dbContext.WF_OverTimeSymphonyRequestSignature.Any(s => s.OverTimeRequestId == id && (s.Approved == 1 || s.Approved == 2));
            return model;
        }

        /// <summary>
        /// 1 when another request of the employee that day overlaps the hours, 2 when the employee
        /// already has countPerDay requests that day, else 0.
        /// </summary>
        public int CheckDuplicateOverTimeRequest(OverTimeSymphonyRequestModel model, int countPerDay)
        {
            // A null employee id becomes 0, for which the check returns 0.
            return CheckDuplicate(model.EmployeeId.GetValueOrDefault(), model.RequestDate, model.TimeFrom, model.TimeTo, model.OverTimeRequestId, countPerDay);
        }

        public int CheckDuplicateOvertimeRequestEmployee(OvertimeRequestEmployeeModel model, int countPerDay)
        {
            // An empty code means no employee and gives 0; non-numeric text makes Convert throw.
            // exceptId is null because the row is not saved yet.
            var employeeId = string.IsNullOrEmpty(model.EmployeeCodeStr) ? 0 : Convert.ToInt32(model.EmployeeCodeStr);
            return CheckDuplicate(employeeId, model.RequestDate, model.TimeFrom, model.TimeTo, null, countPerDay);
        }

        private int CheckDuplicate(int employeeId, DateTime requestDate, string timeFrom, string timeTo, long? exceptId, int countPerDay)
        {
            // With no employee there is nothing to compare, so 0 is returned.
            if (employeeId == 0)
                return 0;
            var day = requestDate.Date;
            // Refused (DepartmentApproval 2) and closed requests do not count.
            var sameDay = Mapper.Map<List<WF_OverTimeSymphonyRequest>, List<OverTimeSymphonyRequestModel>>(_dbContext.WF_OverTimeSymphonyRequest
                .Where(p => p.EmployeeId == employeeId && DbFunctions.TruncateTime(p.RequestDate) == day && p.DepartmentApproval != 2 && !p.Closed).ToList());
            return CheckDuplicate(timeFrom, timeTo, exceptId, countPerDay, sameDay);
        }

        /// <summary>
        /// The rule of CheckDuplicateOverTimeRequest over the employee's other open requests of that day
        /// (the request itself, by exceptId, left out): 1 when one overlaps the hours, 2 when there are
        /// already countPerDay of them, else 0.
        /// </summary>
        public int CheckDuplicate(string timeFrom, string timeTo, long? exceptId, int countPerDay, List<OverTimeSymphonyRequestModel> sameDayRequests)
        {
            // With exceptId null, no id equals it, so every request stays.
            var others = sameDayRequests.Where(p => p.OverTimeRequestId != exceptId).ToList();
            // Hours overlap when each range starts before the other ends. Example: 09:00–11:00
            // against 10:00–12:00 overlaps, but against 11:00–12:00 it does not. If either time is
            // unparseable, the overlap test is skipped and only the count applies.
            if (TimeSpan.TryParse(timeFrom, out var from) && TimeSpan.TryParse(timeTo, out var to))
            {
                foreach (var other in others)
                {
                    if (TimeSpan.TryParse(other.TimeFrom, out var otherFrom) && TimeSpan.TryParse(other.TimeTo, out var otherTo) && from < otherTo && otherFrom < to)
                        return 1;
                }
            }
            // Example: countPerDay 2 with two other open requests gives 2; with one it gives 0. An
            // overlap wins over the count, because 1 is returned first.
            return others.Count >= countPerDay ? 2 : 0;
        }

        /// <summary>
        /// True when the employee (none for a request by gender) has no open request on that day.
        /// </summary>
        public bool DuplicationEmployee(int employeeId, DateTime requestDate)
        {
            // A request without an employee never counts as a duplicate.
            if (employeeId == 0)
                return true;
            var day = requestDate.Date;
            return !_dbContext.WF_OverTimeSymphonyRequest.Any(p => p.EmployeeId == employeeId && DbFunctions.TruncateTime(p.RequestDate) == day
                                                              && p.DepartmentApproval != 2 && !p.Closed);
        }

        public long Add(OverTimeSymphonyRequestModel model)
        {
            var entity = Mapper.Map<OverTimeSymphonyRequestModel, WF_OverTimeSymphonyRequest>(model);
            // Reset so the database assigns the key, which is read back after the save.
            entity.OverTimeRequestId = 0;
            _dbContext.WF_OverTimeSymphonyRequest.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            return entity.OverTimeRequestId;
        }

        public void Edit(OverTimeSymphonyRequestModel model)
        {
            var entity = _dbContext.WF_OverTimeSymphonyRequest.Single(p => p.OverTimeRequestId == model.OverTimeRequestId);
            // Maps the model onto the tracked entity, overwriting every mapped field before
            // saving.
            Mapper.Map(model, entity);
            _dbContext.Entry(entity).State = EntityState.Modified;
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Removes the request with its signatures; a cancel request reopens the request it cancelled.
        /// </summary>
        public void Delete(long id)
        {
            var entity = _dbContext.WF_OverTimeSymphonyRequest.Single(p => p.OverTimeRequestId == id);
            // Deleting a cancel request reopens the request it cancelled; Single throws if that
            // request is gone.
            if (entity.CancelRequestNumber.HasValue)
            {
                var cancelled = _dbContext.WF_OverTimeSymphonyRequest.Single(p => p.OverTimeRequestId == entity.CancelRequestNumber);
                cancelled.Closed = false;
                _dbContext.Entry(cancelled).State = EntityState.Modified;
            }
            // Signatures are removed with the request in the same save.
            _dbContext.WF_OverTimeSymphonyRequestSignature.RemoveRange(_dbContext.WF_OverTimeSymphonyRequestSignature.Where(p => p.OverTimeRequestId == id));
            _dbContext.WF_OverTimeSymphonyRequest.Remove(entity);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Adds the cancel request and closes the request it cancels.
        /// </summary>
        public long CancelOverTime(OverTimeSymphonyRequestModel model)
        {
            // Single throws unless the cancelled request exists; its Closed flag is saved by Add's
            // SaveChanges together with the new row.
            var cancelled = _dbContext.WF_OverTimeSymphonyRequest.Single(p => p.OverTimeRequestId == model.CancelRequestNumber);
            cancelled.Closed = true;
            _dbContext.Entry(cancelled).State = EntityState.Modified;
            return Add(model);
        }

        /// <summary>
        /// The unit number of the next group of requests added together.
        /// </summary>
        public double GetMaxUnutNumber()
        {
            // An empty table gives 1; a highest unit number of 7 gives 8.
            return (_dbContext.WF_OverTimeSymphonyRequest.Max(p => (double?)p.UnitNumber) ?? 0) + 1;
        }

        public double GetTotalCost(double unitNumber)
        {
            // Sum gives null for a group with no cost, which is returned as 0.
            return _dbContext.WF_OverTimeSymphonyRequest.Where(p => p.UnitNumber == unitNumber).Sum(p => p.Cost) ?? 0;
        }

        /// <summary>
        /// The request with every row of its group (the requests added together under one unit number).
        /// </summary>
        public OverTimeRequestAddModel GetOverTimeRequestEmployees(int requestId, double unitNumber)
        {
            var request = GetById(requestId);
            var model = Mapper.Map<OverTimeSymphonyRequestModel, OverTimeRequestAddModel>(request);
            // ToList brings the group into memory first, since the null-conditional ?. cannot
            // appear in a query expression tree. An employee id of 0 becomes a null code, as in a
            // request by gender.
            model.OvertimeRequestEmployees = _dbContext.WF_OverTimeSymphonyRequest.Where(p => p.UnitNumber == unitNumber).ToList()
                .Select(p => new OvertimeRequestEmployeeModel
                {
                    RequestTypeCode = p.RequestTypeCode,
                    EmployeeCodeStr = p.EmployeeId == 0 ? null : p.EmployeeId.ToString(),
                    GenderCode = p.GenderCode?.ToString(),
                    SectionCode = p.SectionCode,
                    PositionCode = p.PositionCode,
                    RequestDate = p.RequestDate.GetValueOrDefault(),
                    TimeFrom = p.TimeFrom,
                    TimeTo = p.TimeTo,
                    IsNextDay = p.IsNextDay,
                    HoursCount = p.HoursCount,
                    HoursCountAfterFactor = p.HoursCountAfterFactor,
                    MinutesCount = p.MinutesCount,
                    MinutesCountAfterFactor = p.MinutesCountAfterFactor,
                    OvertimeTypeCode = p.OvertimeTypeCode,
                    Cost = p.Cost
                }).ToList();
            return model;
        }

        /// <summary>
        /// The overtime type of work on a day off.
        /// </summary>
        private const int DayOffOvertimeTypeCode = 2;

        /// <summary>
        /// Disposes the context, so the repository cannot be used afterwards.
        /// </summary>
        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
