using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The time permission requests.
    /// </summary>
    public class PermissionRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public PermissionRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a request of this kind still pending department approval runs on the track.
        /// </summary>
        public bool CheckHavePermissionRequestByTrackId(int trackId)
        {
            return _dbContext.WF_PermissionRequest.Any(p => p.TrackCode == trackId && p.DepartmentApproval == (int)RequestStatus.Pending);
        }

        /// <summary>
        /// The employee's approved permission request on the day that was given a mission place, or null.
        /// </summary>
        public MissionPermissionRequestModel checkIfEmpHaveMissionPermissionsRequest(int employeeId, DateTime date)
        {
            var day = date.Date;
            var request = _dbContext.WF_PermissionRequest
                .Where(p => p.EmployeeId == employeeId && p.MissionPlaceCode != null && p.DepartmentApproval == (int)RequestStatus.Approved
                            && DbFunctions.TruncateTime(p.PermissionsDate) == day)
                .FirstOrDefault();
            if (request == null)
                return null;
            return new MissionPermissionRequestModel
            {
                PermissionRequestId = request.PermissionRequestId,
                EmployeeId = request.EmployeeId ?? 0,
                PermissionsDate = request.PermissionsDate.GetValueOrDefault(),
                MissionPlaceCode = request.MissionPlaceCode ?? 0,
                TimeFrom = TimeSpan.TryParse(request.TimeFrom, out var timeFrom) ? timeFrom : TimeSpan.Zero,
                TimeTo = TimeSpan.TryParse(request.TimeTo, out var timeTo) ? timeTo : TimeSpan.Zero,
                IsNextDay = request.IsNextDay
            };
        }

        #region Reading

        /// <summary>
        /// The requests the user (SrchUserId) may see, filtered as the search asks, a page of them; the newest first
        /// when the caller gives no sort.
        /// </summary>
        public PagingResult<PermissionRequestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest)
        {
            if (pagingRequest.Sort == null)
            {
                pagingRequest.Sort = new SortObject[] { new SortObject { ColumnName = "AddDate", SortDirection = SortDirection.Descending } };
            }
            // the page is sorted on the request's columns, which stand under Request in the rows read below
            foreach (var sort in pagingRequest.Sort.Where(s => typeof(WF_PermissionRequest).GetProperty(s.ColumnName ?? "") != null))
                sort.ColumnName = "Request." + sort.ColumnName;
            var requests = GetRequestQueryable(searchModel);
            int count = requests.Count();
            if (count == 0)
            {
                return new PagingResult<PermissionRequestModel>();
            }
            var arabic = LanguageId == Languages.Arabic;
            var page = requests.Select(p => new
            {
                Request = p,
                EmployeeName = arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                TimePermissionName = arabic ? p.TimePermissionsType.Arabic_Name : p.TimePermissionsType.Name,
                DepartmentApprovalName = _dbContext.WF_RequestStatus.Where(s => s.RequestStatusCode == p.DepartmentApproval)
                    .Select(s => arabic ? s.RequestStatusName : s.RequestStatusNameEn).FirstOrDefault(),
                HaveAnyApproval = _dbContext.WF_PermissionRequestSignature.Any(s => s.PermissionRequestId == p.PermissionRequestId
                                                                                   && (s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.Refused))
            }).ToPagingResult(pagingRequest, count);
            return new PagingResult<PermissionRequestModel>
            {
                Count = page.Count,
                Items = page.Items.Select(p =>
                {
                    var model = ToModel(p.Request);
                    model.EmployeeName = p.EmployeeName;
                    model.TimePermissionName = p.TimePermissionName;
                    model.DepartmentApprovalName = p.DepartmentApprovalName;
                    model.HaveAnyApproval = p.HaveAnyApproval;
                    return model;
                }).ToList()
            };
        }

        /// <summary>
        /// The requests added by the users of the same employees as the searching user, with the search's filters
        /// (or its quick search text on the reason).
        /// </summary>
        private IQueryable<WF_PermissionRequest> GetRequestQueryable(RequestSearch search)
        {
            var employeeCodeLst = _dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).ToList();
            var securityUserLst = _dbContext.SecurityUsers.Where(p => employeeCodeLst.Contains(p.EmployeeCode.Value)).Select(p => p.SecurityUserCode);

            IQueryable<WF_PermissionRequest> requests = _dbContext.WF_PermissionRequest;
            if (!search.IsQuickSearch)
            {
                requests = requests
                    .WhereIf(search.SrchFromDate.HasValue, p => p.AddDate >= search.SrchFromDate)
                    .WhereIf(search.SrchToDate.HasValue, p => p.AddDate <= search.SrchToDate)
                    .WhereIf(search.SrchMainType.HasValue, p => p.MainType == search.SrchMainType)
                    .WhereIf(search.SrchEmployeeId.HasValue, p => p.EmployeeId == search.SrchEmployeeId)
                    .Where(p => (search.DeptPending && p.DepartmentApproval == (int)RequestStatus.Pending)
                                || (search.DeptAccepted && p.DepartmentApproval == (int)RequestStatus.Approved)
                                || (search.DeptRefused && p.DepartmentApproval == (int)RequestStatus.Refused));
            }
            else if (!string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                requests = requests.Where(p => p.Reason.Contains(search.SrchQuickSearch));
            }
            return requests.Where(p => securityUserLst.Contains(p.AddBy));
        }

        /// <summary>
        /// The request with this id, the name of its track and its signatures; Single throws when there is none.
        /// </summary>
        public PermissionRequestModel GetById(long id)
        {
            var entity = _dbContext.WF_PermissionRequest.Include(p => p.WF_Track).Single(p => p.PermissionRequestId == id);
            var model = ToModel(entity);
            model.TrackName = entity.WF_Track == null ? null : LanguageId == Languages.Arabic ? entity.WF_Track.TrackName : entity.WF_Track.TrackNameEn;
            model.PermissionRequestSignatures = _dbContext.WF_PermissionRequestSignature.Where(p => p.PermissionRequestId == id).ToList()
                .Select(Mapper.Map<WF_PermissionRequestSignature, PermissionRequestSignatureModel>).ToList();
            return model;
        }

        /// <summary>
        /// The request as the audit log records it (its stored values).
        /// </summary>
        public PermissionRequestModel GetByIdForLog(long id)
        {
            return ToModel(_dbContext.WF_PermissionRequest.Single(p => p.PermissionRequestId == id));
        }

        /// <summary>
        /// The request with the names the screens show and whether any signature decided on it; null when there is
        /// none.
        /// </summary>
        public PermissionRequestModel GetDetailsById(long id)
        {
            var entity = _dbContext.WF_PermissionRequest.Include(p => p.Employee).Include(p => p.TimePermissionsType).SingleOrDefault(p => p.PermissionRequestId == id);
            if (entity == null)
                return null;
            var arabic = LanguageId == Languages.Arabic;
            var model = ToModel(entity);
            model.EmployeeName = entity.Employee == null ? null : arabic ? entity.Employee.Arabic_Name : entity.Employee.Name;
            model.TimePermissionName = entity.TimePermissionsType == null ? null : arabic ? entity.TimePermissionsType.Arabic_Name : entity.TimePermissionsType.Name;
            model.DepartmentApprovalName = _dbContext.WF_RequestStatus.Where(s => s.RequestStatusCode == entity.DepartmentApproval)
                .Select(s => arabic ? s.RequestStatusName : s.RequestStatusNameEn).FirstOrDefault();
            model.HaveAnyApproval = _dbContext.WF_PermissionRequestSignature.Any(s => s.PermissionRequestId == id
                                                                                      && (s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.Refused));
            return model;
        }

        /// <summary>
        /// The last closed year, or the current year when nothing is closed.
        /// </summary>
        public int GetClosingYear()
        {
            return _dbContext.Closings.Max(p => (int?)p.PYear) ?? DateTime.Now.Year;
        }

        /// <summary>
        /// The month open for transactions in the year: 1 when nothing is closed, the month after the last closed
        /// period, and 12 once 12 is closed.
        /// </summary>
        public int GetClosingMonth(int year)
        {
            byte? period = _dbContext.Closings.Where(p => p.PYear == year).Max(p => (byte?)p.period);
            if (!period.HasValue)
                return 1;
            return period == 12 ? 12 : period.Value + 1;
        }

        /// <summary>
        /// The employee's requests that still count: new requests neither refused nor cancelled.
        /// </summary>
        public List<PermissionRequestModel> GetEmployeePermissionRequests(int employeeId)
        {
            return _dbContext.WF_PermissionRequest
                .Where(p => p.EmployeeId == employeeId && p.MainType == 0 && p.DepartmentApproval != (int)RequestStatus.Refused && !(p.Closed ?? false))
                .ToList().Select(ToModel).ToList();
        }

        /// <summary>
        /// The VacationAffectionCode of the permission type, or null when there is no such type.
        /// </summary>
        public int? GetVacationAffectionCode(int timePermissionCode)
        {
            return _dbContext.TimePermissionsTypes.Where(p => p.TimePermissionCode == timePermissionCode).Select(p => (int?)p.VacationAffectionCode).FirstOrDefault();
        }

        /// <summary>
        /// The employee's approved permission requests of the day, each as its id and its time span (from - to).
        /// </summary>
        public List<LookupModel> GetPermissionRequestTime(DateTime date, int employeeCode)
        {
            var day = date.Date;
            return _dbContext.WF_PermissionRequest
                .Where(p => p.EmployeeId == employeeCode && p.DepartmentApproval == (int)RequestStatus.Approved && !(p.Closed ?? false)
                            && DbFunctions.TruncateTime(p.PermissionsDate) == day)
                .ToList()
                .Select(p => new LookupModel { LookupCode = (int)p.PermissionRequestId, LookupName = p.TimeFrom + " - " + p.TimeTo, LookupNameAr = p.TimeFrom + " - " + p.TimeTo })
                .ToList();
        }

        /// <summary>
        /// The employee's approved, open permission request on the day whose permission type carries overtime
        /// (HaveOverTime set), or null.
        /// </summary>
        public PermissionRequestModel CheckIfEmpHavePermissionHaveOverTime(int employeeCode, DateTime date)
        {
            var day = date.Date;
            var request = _dbContext.WF_PermissionRequest
                .Where(p => p.EmployeeId == employeeCode && p.DepartmentApproval == (int)RequestStatus.Approved && !(p.Closed ?? false)
                            && p.TimePermissionsType.HaveOverTime != null && DbFunctions.TruncateTime(p.PermissionsDate) == day)
                .FirstOrDefault();
            return request == null ? null : ToModel(request);
        }

        /// <summary>
        /// The time the permission request ends (zero when there is no such request).
        /// </summary>
        public TimeSpan GetPermissionRequestTimeTo(long permissionRequestId)
        {
            var timeTo = _dbContext.WF_PermissionRequest.Where(p => p.PermissionRequestId == permissionRequestId).Select(p => p.TimeTo).FirstOrDefault();
            return TimeSpan.TryParse(timeTo, out var result) ? result : TimeSpan.Zero;
        }

        #endregion

        #region Rules

        /// <summary>
        /// The minutes the request runs: from TimeFrom to TimeTo, on the next day when IsNextDay.
        /// </summary>
        public static int GetRequestMinutes(PermissionRequestModel model)
        {
            var span = model.TimeTo - model.TimeFrom;
            if (model.IsNextDay)
                span = span.Add(TimeSpan.FromDays(1));
            return (int)span.TotalMinutes;
        }

        /// <summary>
        /// True when another of the listed requests is on the same day and its time overlaps the request's.
        /// </summary>
        public bool CheckDuplicatePermissionRequest(PermissionRequestModel model, List<PermissionRequestModel> employeeRequests)
        {
            var from = model.TimeFrom;
            var to = model.TimeFrom.Add(TimeSpan.FromMinutes(GetRequestMinutes(model)));
            return employeeRequests.Any(p => p.PermissionRequestId != model.PermissionRequestId
                                             && p.PermissionsDate.Date == model.PermissionsDate.Date
                                             && p.TimeFrom < to && p.TimeFrom.Add(TimeSpan.FromMinutes(GetRequestMinutes(p))) > from);
        }

        /// <summary>
        /// True when the permission type limits the requests a day (MaxPermissionsPerDay) and the other listed
        /// requests of the type on the request's day have reached it.
        /// </summary>
        public bool CheckMaxPermissionRequestsPerDay(PermissionRequestModel model, List<PermissionRequestModel> employeeRequests)
        {
            var max = GetPermissionType(model.TimePermissionCode)?.MaxPermissionsPerDay ?? 0;
            return max > 0 && employeeRequests.Count(p => p.PermissionRequestId != model.PermissionRequestId && p.TimePermissionCode == model.TimePermissionCode
                                                          && p.PermissionsDate.Date == model.PermissionsDate.Date) >= max;
        }

        /// <summary>
        /// True when the permission type limits the requests of a work period (MaxPermissionsPerMonth, given back in
        /// value) and the other listed requests of the type in the period of the request's day have reached it.
        /// Periods start on the day set in WFStartPeriodTransaction.
        /// </summary>
        public bool CheckMaxPermissionRequestsPerMonth(PermissionRequestModel model, List<PermissionRequestModel> employeeRequests, out int value)
        {
            value = GetPermissionType(model.TimePermissionCode)?.MaxPermissionsPerMonth ?? 0;
            if (value <= 0)
                return false;
            var from = CommonFunctions.GetFromToDateByPeriod(model.PermissionsDate, GetStartPeriodDay(), out DateTime to);
            return employeeRequests.Count(p => p.PermissionRequestId != model.PermissionRequestId && p.TimePermissionCode == model.TimePermissionCode
                                               && p.PermissionsDate.Date >= from.Date && p.PermissionsDate.Date <= to.Date) >= value;
        }

        /// <summary>
        /// True when the permission type sets most minutes a request (MaxMinutes, given back in minutes) and the
        /// request runs longer.
        /// </summary>
        public bool CheckMaxMinutesForPermissionRequest(PermissionRequestModel model, ref int minutes)
        {
            minutes = GetPermissionType(model.TimePermissionCode)?.MaxMinutes ?? 0;
            return minutes > 0 && GetRequestMinutes(model) > minutes;
        }

        /// <summary>
        /// True when the permission type sets least minutes a request (MinMinutes, given back in minutes) and the
        /// request runs shorter.
        /// </summary>
        public bool CheckMinMinutesForPermissionRequest(PermissionRequestModel model, ref int minutes)
        {
            minutes = GetPermissionType(model.TimePermissionCode)?.MinMinutes ?? 0;
            return minutes > 0 && GetRequestMinutes(model) < minutes;
        }

        /// <summary>
        /// The flexible rule: the type's MaxMinutes (given back in minutes) bound the minutes of all the listed
        /// requests of the type in the work period of the request's day together with the request; true when they
        /// run over.
        /// </summary>
        public bool CheckFlexibleMinutesForPermissionRequest(PermissionRequestModel model, List<PermissionRequestModel> employeeRequests, ref int minutes)
        {
            minutes = GetPermissionType(model.TimePermissionCode)?.MaxMinutes ?? 0;
            if (minutes <= 0)
                return false;
            var from = CommonFunctions.GetFromToDateByPeriod(model.PermissionsDate, GetStartPeriodDay(), out DateTime to);
            var used = employeeRequests.Where(p => p.PermissionRequestId != model.PermissionRequestId && p.TimePermissionCode == model.TimePermissionCode
                                                   && p.PermissionsDate.Date >= from.Date && p.PermissionsDate.Date <= to.Date)
                                       .Sum(p => GetRequestMinutes(p));
            return used + GetRequestMinutes(model) > minutes;
        }

        /// <summary>
        /// False when the permission type is open only after some months of service (HiringFromMonths, given back in
        /// fromMonth) and the employee's hiring date plus those months falls after the request's day.
        /// </summary>
        public bool CheckEmployeeHiringFromMonths(PermissionRequestModel model, out int? fromMonth)
        {
            fromMonth = int.TryParse(GetPermissionType(model.TimePermissionCode)?.HiringFromMonths, out int months) ? months : (int?)null;
            if (fromMonth.GetValueOrDefault() <= 0)
                return true;
            var hiringDate = _dbContext.Employees.Where(p => p.EmployeeCode == model.EmployeeId).Select(p => p.HiringDate).FirstOrDefault();
            return hiringDate == null || hiringDate.Value.AddMonths(fromMonth.Value).Date <= model.PermissionsDate.Date;
        }

        private TimePermissionsType GetPermissionType(int timePermissionCode)
        {
            return _dbContext.TimePermissionsTypes.FirstOrDefault(p => p.TimePermissionCode == timePermissionCode);
        }

        private int GetStartPeriodDay()
        {
            return Convert.ToInt32(_dbContext.ConfigParameters.Where(p => p.ConfigKey == "WFStartPeriodTransaction").Select(p => p.ConfigValue).FirstOrDefault() ?? "1");
        }

        #endregion

        #region Saving

        public long Add(PermissionRequestModel model)
        {
            var entity = new WF_PermissionRequest();
            Fill(entity, model);
            _dbContext.WF_PermissionRequest.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            return entity.PermissionRequestId;
        }

        /// <summary>
        /// Stores the model's values on the request; an edit that changes nothing still reports success.
        /// </summary>
        public void Edit(PermissionRequestModel model)
        {
            var entity = _dbContext.WF_PermissionRequest.Single(p => p.PermissionRequestId == model.PermissionRequestId);
            Fill(entity, model);
            OperationResult = _dbContext.SaveChanges();
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        /// <summary>
        /// Removes the request with its signatures; deleting a cancellation reopens the request it cancelled.
        /// </summary>
        public void Delete(long id)
        {
            var request = _dbContext.WF_PermissionRequest.Single(p => p.PermissionRequestId == id);
            if (request.MainType == (byte)RequestCategory.Cancelling)
            {
                var original = _dbContext.WF_PermissionRequest.SingleOrDefault(p => p.PermissionRequestId == request.CancelRequestNumber);
                if (original != null)
                {
                    original.Closed = false;
                    _dbContext.Entry(original).State = EntityState.Modified;
                }
            }
            _dbContext.WF_PermissionRequestSignature.RemoveRange(_dbContext.WF_PermissionRequestSignature.Where(p => p.PermissionRequestId == id));
            _dbContext.WF_PermissionRequest.Remove(request);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Closes the request the model cancels (CancelRequestNumber) and stores the model as the new cancellation
        /// request, in one save; returns the new request's id.
        /// </summary>
        public long CancelPermission(PermissionRequestModel model)
        {
            var original = _dbContext.WF_PermissionRequest.Single(p => p.PermissionRequestId == model.CancelRequestNumber);
            original.Closed = true;
            _dbContext.Entry(original).State = EntityState.Modified;
            var entity = new WF_PermissionRequest();
            Fill(entity, model);
            _dbContext.WF_PermissionRequest.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            return entity.PermissionRequestId;
        }

        #endregion

        /// <summary>
        /// The model of a stored request; its times are stored as text (hh:mm).
        /// </summary>
        internal static PermissionRequestModel ToModel(WF_PermissionRequest p)
        {
            return new PermissionRequestModel
            {
                PermissionRequestId = p.PermissionRequestId,
                EmployeeId = p.EmployeeId ?? 0,
                TimePermissionCode = p.TimePermissionCode,
                TimePermissionsKindCode = p.TimePermissionsKindCode,
                PermissionsDate = p.PermissionsDate.GetValueOrDefault(),
                PermissionsDateHijri = p.PermissionsDateHijri,
                TimeFrom = TimeSpan.TryParse(p.TimeFrom, out var timeFrom) ? timeFrom : TimeSpan.Zero,
                TimeTo = TimeSpan.TryParse(p.TimeTo, out var timeTo) ? timeTo : TimeSpan.Zero,
                IsNextDay = p.IsNextDay,
                Reason = p.Reason,
                TrackCode = p.TrackCode,
                MainType = p.MainType,
                DepartmentApproval = p.DepartmentApproval,
                HRApproval = p.HRApproval,
                AddBy = p.AddBy,
                AddDate = p.AddDate,
                AddDateHijri = p.AddDateHijri,
                LastChangeBy = p.LastChangeBy,
                ChangeDate = p.ChangeDate,
                Period = p.Period,
                PYear = p.PYear,
                CancelRequestNumber = p.CancelRequestNumber,
                Closed = p.Closed ?? false,
                AttachementFilePath = p.AttachementFilePath,
                TotalMinutes = p.TotalMinutes,
                MissionPlaceCode = p.MissionPlaceCode
            };
        }

        /// <summary>
        /// Copies the model's stored values onto the entity; the times are stored as hh:mm and TotalMinutes is the
        /// minutes the request runs.
        /// </summary>
        private static void Fill(WF_PermissionRequest entity, PermissionRequestModel model)
        {
            entity.EmployeeId = model.EmployeeId;
            entity.TimePermissionCode = model.TimePermissionCode;
            entity.TimePermissionsKindCode = model.TimePermissionsKindCode;
            entity.PermissionsDate = model.PermissionsDate;
            entity.PermissionsDateHijri = model.PermissionsDateHijri;
            entity.TimeFrom = model.TimeFromFormatted;
            entity.TimeTo = model.TimeToFormatted;
            entity.IsNextDay = model.IsNextDay;
            entity.Reason = model.Reason;
            entity.TrackCode = model.TrackCode;
            entity.MainType = model.MainType;
            entity.DepartmentApproval = model.DepartmentApproval;
            entity.HRApproval = model.HRApproval;
            entity.AddBy = model.AddBy;
            entity.AddDate = model.AddDate;
            entity.AddDateHijri = model.AddDateHijri;
            entity.LastChangeBy = model.LastChangeBy;
            entity.ChangeDate = model.ChangeDate;
            entity.Period = model.Period;
            entity.PYear = model.PYear;
            entity.CancelRequestNumber = model.CancelRequestNumber;
            entity.Closed = model.Closed;
            entity.AttachementFilePath = model.AttachementFilePath;
            entity.TotalMinutes = GetRequestMinutes(model);
            entity.MissionPlaceCode = model.MissionPlaceCode;
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
