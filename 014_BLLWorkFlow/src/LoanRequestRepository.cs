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
    /// The loan requests.
    /// </summary>
    public class LoanRequestRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public LoanRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a request of this kind still pending department approval runs on the track.
        /// </summary>
        public bool CheckHaveLoanRequestByTrackId(int trackId)
        {
            return _dbContext.WF_LoanRequest.Any(p => p.TrackCode == trackId && p.DepartmentApproval == (int)RequestStatus.Pending);
        }

        /// <summary>
        /// The request with this id; Single throws when there is none.
        /// </summary>
        public LoanRequestModel GetById(long id)
        {
            return Mapper.Map<WF_LoanRequest, LoanRequestModel>(_dbContext.WF_LoanRequest.Single(p => p.LoanRequestId == id));
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
