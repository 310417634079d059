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
    /// The promotion requests.
    /// </summary>
    public class PromotionRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public PromotionRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a request of this kind still pending department approval runs on the track.
        /// </summary>
        public bool CheckHavePromotionRequestByTrackId(int trackId)
        {
            return _dbContext.WF_PromotionRequest.Any(p => p.TrackCode == trackId && p.DepartmentApproval == (int)RequestStatus.Pending);
        }

        /// <summary>
        /// The request with this id; Single throws when there is none.
        /// </summary>
        public PromotionRequestModel GetById(int id)
        {
            return Mapper.Map<WF_PromotionRequest, PromotionRequestModel>(_dbContext.WF_PromotionRequest.Single(p => p.PromotionRequestCode == id));
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
