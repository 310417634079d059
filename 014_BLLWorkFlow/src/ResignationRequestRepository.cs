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
    /// The resignation requests.
    /// </summary>
    public class ResignationRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public ResignationRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a request of this kind still pending department approval runs on the track.
        /// </summary>
        public bool CheckHaveResignationRequestByTrackId(int trackId)
        {
            return _dbContext.WF_ResignationRequest.Any(p => p.TrackCode == trackId && p.DepartmentApproval == (int)RequestStatus.Pending);
        }

        /// <summary>
        /// The request with this id; Single throws when there is none.
        /// </summary>
        public ResignationRequestModel GetById(int id)
        {
            return Mapper.Map<WF_ResignationRequest, ResignationRequestModel>(_dbContext.WF_ResignationRequest.Single(p => p.ResignationRequestCode == id));
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
