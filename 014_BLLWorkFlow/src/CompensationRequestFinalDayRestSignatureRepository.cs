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
    /// The final approval signatures of the compensation requests for a day of rest.
    /// </summary>
    public class CompensationRequestFinalDayRestSignatureRepository : BaseRepository, IDisposable
    {
        private readonly WorkFlowEntities _dbContext;

        public CompensationRequestFinalDayRestSignatureRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// True when a compensation request waiting for its final approval runs on the track as
        /// its final approval track.
        /// </summary>
        public bool CheckHaveFinalApprovalForCompensationRequestByTrackId(int trackId)
        {
            return _dbContext.WF_CompensationRequestForADayOfRest.Any(p => p.FinalApprovalTrackCode == trackId && p.FinalApproval == (int)RequestStatus.Pending);
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
