using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The compensation requests for a day of rest.
    /// </summary>
    public class CompensationRequestForADayOfRestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public CompensationRequestForADayOfRestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a request of this kind still pending department approval runs on the track.
        /// </summary>
        public bool CheckHaveCompensationRequestForADayOfRestByTrackId(int trackId)
        {
            return _dbContext.WF_CompensationRequestForADayOfRest.Any(p => p.TrackCode == trackId && p.DepartmentApproval == (int)RequestStatus.Pending);
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
