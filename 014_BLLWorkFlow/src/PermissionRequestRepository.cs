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

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
