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
    /// The air ticket requests.
    /// </summary>
    public class AirTicketRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public AirTicketRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a request of this kind still pending department approval runs on the track.
        /// </summary>
        public bool CheckHaveAirTicketRequestByTrackId(int trackId)
        {
            return _dbContext.WF_AirTicketRequest.Any(p => p.TrackCode == trackId && p.DepartmentApproval == (int)RequestStatus.Pending);
        }

        /// <summary>
        /// The request with this id; Single throws when there is none.
        /// </summary>
        public AirTicketRequestModel GetById(int id)
        {
            return Mapper.Map<WF_AirTicketRequest, AirTicketRequestModel>(_dbContext.WF_AirTicketRequest.Single(p => p.AirTicketRequestCode == id));
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
