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
        /// The vacation request with this id, or null.
        /// </summary>
        public VacationRequestModel GetDetailsById(long id)
        {
            return Mapper.Map<WF_VacationRequest, VacationRequestModel>(_dbContext.WF_VacationRequest.SingleOrDefault(p => p.VacationRequestId == id));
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

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
