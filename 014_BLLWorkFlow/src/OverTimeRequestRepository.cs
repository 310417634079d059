using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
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
