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

        /// <summary>
        /// The request as the screens show it: its track's name in the current language and its
        /// approval state's name; null for an unknown id.
        /// </summary>
        public PromotionRequestModel GetDetails(int id)
        {
            var entity = _dbContext.WF_PromotionRequest.Include(p => p.WF_Track).Include(p => p.DepartmentApprovalStatus).Include(p => p.Employees)
                .SingleOrDefault(p => p.PromotionRequestCode == id);
            if (entity == null)
                return null;
            var model = Mapper.Map<WF_PromotionRequest, PromotionRequestModel>(entity);
            model.DepartmentApprovalName = entity.DepartmentApprovalStatus == null ? null
                : LanguageId == Languages.Arabic ? entity.DepartmentApprovalStatus.RequestStatusName : entity.DepartmentApprovalStatus.RequestStatusNameEn;
            model.EmployeeName = entity.Employees == null ? null : LanguageId == Languages.Arabic ? entity.Employees.Arabic_Name : entity.Employees.Name;
            return model;
        }

        /// <summary>
        /// The request with its signatures; Single throws when there is none.
        /// </summary>
        public PromotionRequestModel GetPromotionRequestWithSigById(int id)
        {
            var entity = _dbContext.WF_PromotionRequest.Include(p => p.WF_PromotionRequestSignature).Single(p => p.PromotionRequestCode == id);
            var model = Mapper.Map<WF_PromotionRequest, PromotionRequestModel>(entity);
            model.PromotionRequestSignatures = Mapper.Map<List<WF_PromotionRequestSignature>, List<PromotionRequestSignatureModel>>(entity.WF_PromotionRequestSignature.ToList());
            return model;
        }

        public void Dispose()
        {
            _dbContext.Dispose();
        }
    }
}
