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
using Models.Common;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The overtime requests.
    /// </summary>
    public class OverTimeRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public OverTimeRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when an overtime request still pending department approval runs on the track.
        /// </summary>
        public bool CheckHaveOverTimeRequestByTrackId(int trackId)
        {
            return _dbContext.WF_OverTimeRequest.Any(p => p.TrackCode == trackId && p.DepartmentApproval == (int)RequestStatus.Pending);
        }

        /// <summary>
        /// The overtime request with this id; Single throws when there is none.
        /// </summary>
        public OverTimeRequestModel GetById(long id)
        {
            var model = Mapper.Map<WF_OverTimeRequest, OverTimeRequestModel>(_dbContext.WF_OverTimeRequest.Single(p => p.OverTimeRequestId == id));
            model.OvertimeRequestSignatures = Mapper.Map<List<WF_OverTimeRequestSignature>, List<OverTimeRequestSignatureModel>>(_dbContext.WF_OverTimeRequestSignature.Where(p => p.OverTimeRequestId == id).ToList());
            return model;
        }

        /// <summary>
        /// The overtime request with its signatures (GetById), and whether any signer has acted on it.
        /// </summary>
        public OverTimeRequestModel GetDetailsById(long id)
        {
            var model = GetById(id);
            model.HaveAnyApproval = _dbContext.WF_OverTimeRequestSignature.Any(p => p.OverTimeRequestId == id && p.Approved != 0);
            return model;
        }

        /// <summary>
        /// The overtime request as the audit log records it (without its signatures); Single throws when there is none.
        /// </summary>
        public OverTimeRequestModel GetByIdForLog(long id)
        {
            return Mapper.Map<WF_OverTimeRequest, OverTimeRequestModel>(_dbContext.WF_OverTimeRequest.Single(p => p.OverTimeRequestId == id));
        }

        /// <summary>
        /// The overtime requests with these ids (without their signatures).
        /// </summary>
        public List<OverTimeRequestModel> GetByIdz(List<long> idz)
        {
            return Mapper.Map<List<WF_OverTimeRequest>, List<OverTimeRequestModel>>(_dbContext.WF_OverTimeRequest.Where(p => idz.Contains(p.OverTimeRequestId)).ToList());
        }

        /// <summary>
        /// The overtime request the final approval screen details: the request with its signatures (GetById).
        /// </summary>
        public OverTimeRequestModel GetFinalDetailsById(long id)
        {
            return GetById(id);
        }

        /// <summary>
        /// The requests added by the users of the same employees as the searching user (SrchUserId), filtered as
        /// the search asks, a page of them; the newest first when the caller gives no sort. The status shown is the
        /// final approval's when the final approval is required (overTimeFinalRequired), else the department's.
        /// </summary>
        public PagingResult<OverTimeRequestModel> GetAll(RequestSearch searchModel, PagingRequest pagingRequest, bool overTimeFinalRequired)
        {
            if (pagingRequest.Sort == null)
            {
                pagingRequest.Sort = new SortObject[] { new SortObject { ColumnName = "RecordAddDate", SortDirection = SortDirection.Descending } };
            }
            var employeeCodeLst = _dbContext.SecurityUserEmployees.Where(p => p.SecurityUserCode == searchModel.SrchUserId).Select(p => p.EmployeeCode).ToList();
            var securityUserLst = _dbContext.SecurityUsers.Where(p => employeeCodeLst.Contains(p.EmployeeCode.Value)).Select(p => p.SecurityUserCode);

            IQueryable<WF_OverTimeRequest> requests = _dbContext.WF_OverTimeRequest;
            if (!searchModel.IsQuickSearch)
            {
                requests = requests
                    .WhereIf(searchModel.SrchFromDate.HasValue, p => p.RecordAddDate >= searchModel.SrchFromDate)
                    .WhereIf(searchModel.SrchToDate.HasValue, p => p.RecordAddDate <= searchModel.SrchToDate)
                    .WhereIf(searchModel.SrchMainType.HasValue, p => p.MainType == searchModel.SrchMainType)
                    .WhereIf(searchModel.SrchEmployeeId != null, p => p.EmployeeId == searchModel.SrchEmployeeId)
                    .Where(p => (searchModel.DeptPending && p.DepartmentApproval == (int)RequestStatus.Pending)
                                || (searchModel.DeptAccepted && p.DepartmentApproval == (int)RequestStatus.Approved)
                                || (searchModel.DeptRefused && p.DepartmentApproval == (int)RequestStatus.Refused));
            }
            else if (!string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                requests = requests.Where(p => p.RequestReason.Contains(searchModel.SrchQuickSearch)
                                               || p.Employee.Name.Contains(searchModel.SrchQuickSearch)
                                               || p.Employee.Arabic_Name.Contains(searchModel.SrchQuickSearch));
            }
            requests = requests.Where(p => securityUserLst.Contains(p.RecordAddBy));
            int count = requests.Count();
            if (count == 0)
            {
                return new PagingResult<OverTimeRequestModel>();
            }
            var arabic = LanguageId == Languages.Arabic;
            return requests.Select(p => new OverTimeRequestModel
            {
                OverTimeRequestId = p.OverTimeRequestId,
                EmployeeId = p.EmployeeId,
                OvertimeTypeCode = p.OvertimeTypeCode ?? 0,
                OverTimeTypeName = _dbContext.WF_OvertimeType.Where(t => t.OvertimeTypeCode == p.OvertimeTypeCode)
                    .Select(t => arabic ? t.Arabic_Name : t.Name).FirstOrDefault(),
                MainType = p.MainType,
                TrackCode = p.TrackCode,
                DepartmentApproval = (byte)p.DepartmentApproval,
                HRApproval = p.HRApproval,
                FinalApproval = p.FinalApproval,
                RequesStatus = (byte)(overTimeFinalRequired ? p.FinalApproval : p.DepartmentApproval),
                HaveAnyApproval = _dbContext.WF_OverTimeRequestSignature.Any(s => s.OverTimeRequestId == p.OverTimeRequestId
                                                                                 && (s.Approved == (int)RequestStatus.Approved || s.Approved == (int)RequestStatus.Refused)),
                Closed = p.Closed,
                CancelRequestNumber = p.CancelRequestNumber,
                RecordAddBy = p.RecordAddBy,
                RecordAddDate = p.RecordAddDate,
                RequestDate = p.RequestDate ?? p.RecordAddDate,
                RequestDateTo = p.RequestDateTo,
                TimeFrom = p.TimeFrom ?? TimeSpan.Zero,
                TimeTo = p.TimeTo ?? TimeSpan.Zero,
                HoursCount = p.HoursCount,
                MinutesCount = p.MinutesCount
            }).ToPagingResult(pagingRequest, count);
        }

        /// <summary>
        /// Stores the request; returns the new request's id.
        /// </summary>
        public long Add(OverTimeRequestModel model)
        {
            var entity = Mapper.Map<OverTimeRequestModel, WF_OverTimeRequest>(model);
            _dbContext.WF_OverTimeRequest.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            return entity.OverTimeRequestId;
        }

        /// <summary>
        /// Stores the model's values on the request and, where WFDeleteSignatureAndAddInRequestModified is set, removes its
        /// signatures (the controller then gives the edited request its signatures again); an edit that changes nothing
        /// still reports success.
        /// </summary>
        public void Edit(OverTimeRequestModel model)
        {
            var entity = _dbContext.WF_OverTimeRequest.Single(p => p.OverTimeRequestId == model.OverTimeRequestId);
            Mapper.Map(model, entity);
            if (Convert.ToBoolean(new BLL.Common.ConfigParameterRepository(ConnectionString, LanguageId).GetById("WFDeleteSignatureAndAddInRequestModified").ConfigValue))
                _dbContext.WF_OverTimeRequestSignature.RemoveRange(_dbContext.WF_OverTimeRequestSignature.Where(p => p.OverTimeRequestId == entity.OverTimeRequestId));
            _dbContext.ChangeTracker.DetectChanges();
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
            var request = _dbContext.WF_OverTimeRequest.Single(p => p.OverTimeRequestId == id);
            if (request.MainType == (byte)RequestMainType.Cancel)
            {
                var original = _dbContext.WF_OverTimeRequest.SingleOrDefault(p => p.OverTimeRequestId == request.CancelRequestNumber);
                if (original != null)
                {
                    original.Closed = false;
                    _dbContext.Entry(original).State = EntityState.Modified;
                }
            }
            _dbContext.WF_OverTimeRequestSignature.RemoveRange(_dbContext.WF_OverTimeRequestSignature.Where(p => p.OverTimeRequestId == id));
            _dbContext.WF_OverTimeRequest.Remove(request);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Closes the request the model cancels (CancelRequestNumber) and stores the model as the new cancellation
        /// request, in one save; returns the new request's id.
        /// </summary>
        public long CancelOverTime(OverTimeRequestModel model)
        {
            var original = _dbContext.WF_OverTimeRequest.Single(p => p.OverTimeRequestId == model.CancelRequestNumber);
            original.Closed = true;
            _dbContext.Entry(original).State = EntityState.Modified;
            var entity = Mapper.Map<OverTimeRequestModel, WF_OverTimeRequest>(model);
            _dbContext.WF_OverTimeRequest.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            return entity.OverTimeRequestId;
        }

        /// <summary>
        /// Checks the request against the employee's other overtime requests that still count (new requests,
        /// not refused nor closed) on the same days: 1 when one of them overlaps its time, 2 when the days already
        /// hold countOvertimePerDay of them, else 0.
        /// </summary>
        public byte CheckDuplicateOverTimeRequest(OverTimeRequestModel model, int countOvertimePerDay)
        {
            var from = model.RequestDate.GetValueOrDefault().Date;
            var to = (model.RequestDateTo ?? model.RequestDate).GetValueOrDefault().Date;
            var others = _dbContext.WF_OverTimeRequest
                .Where(p => p.EmployeeId == model.EmployeeId
                            && p.OverTimeRequestId != (model.OverTimeRequestId ?? 0)
                            && p.MainType == (byte)RequestMainType.Add
                            && p.Closed != true
                            && p.DepartmentApproval != (int)RequestStatus.Refused
                            && DbFunctions.TruncateTime(p.RequestDate) <= to
                            && DbFunctions.TruncateTime(p.RequestDateTo ?? p.RequestDate) >= from)
                .ToList();
            if (others.Any(p => p.TimeFrom < model.TimeTo && model.TimeFrom < p.TimeTo))
            {
                return 1;
            }
            if (others.Count >= countOvertimePerDay)
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// The employee's overtime requests on that day become day-off overtime (overtime type 2),
        /// as the day became the employee's day off.
        /// </summary>
        public void ChangeOvertimeTypeToDayOff(DateTime? requestDate, int employeeId)
        {
            var day = requestDate.GetValueOrDefault().Date;
            var requests = _dbContext.WF_OverTimeRequest.Where(p => p.EmployeeId == employeeId && DbFunctions.TruncateTime(p.RequestDate) == day).ToList();
            foreach (var request in requests)
            {
                request.OvertimeTypeCode = DayOffOvertimeTypeCode;
                _dbContext.Entry(request).State = EntityState.Modified;
            }
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// The overtime type of work on a day off.
        /// </summary>
        private const int DayOffOvertimeTypeCode = 2;

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
