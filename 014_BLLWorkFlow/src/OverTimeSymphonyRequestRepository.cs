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
    /// The overtime requests received from the attendance integration.
    /// </summary>
    public class OverTimeSymphonyRequestRepository : BaseRepository, IDisposable
    {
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
            var day = requestDate.GetValueOrDefault().Date;
            var requests = _dbContext.WF_OverTimeSymphonyRequest.Where(p => p.EmployeeId == employeeId && DbFunctions.TruncateTime(p.RequestDate) == day).ToList();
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
