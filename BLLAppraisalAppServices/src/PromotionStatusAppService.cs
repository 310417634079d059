/*
 * Application service for promotion statuses. Reads go straight to the repository and are mapped
 * to models with AutoMapper. Writes go through the domain service and are persisted by one
 * unit-of-work commit. GetAll can narrow the query by a quick-search term before paging. Save and
 * Remove return the commit result, and Save also copies the key back onto the caller's model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Models.Appraisal;
using Models.Base;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Paging;

namespace BLL.Appraisal.AppServices
{
    public class PromotionStatusAppService : IPromotionStatusAppService
    {
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IPromotionStatusDomainService _promotionstatusDomainService;
        private readonly IRepository<PromotionStatus> _promotionstatusRepository;
        public PromotionStatusAppService(IAppraisalUoW appraisalUoW, IPromotionStatusDomainService promotionstatusDomainService, IRepository<PromotionStatus> promotionstatusRepository)
        {
            _appraisalUoW = appraisalUoW;
            _promotionstatusDomainService = promotionstatusDomainService;
            _promotionstatusRepository = promotionstatusRepository;
        }

        #region get
        /// <summary>
        /// Quick search is applied only when search is non-null, IsQuickSearch is set and the term
        /// is non-empty; otherwise every row is paged. languageId is not used here.
        /// </summary>
        public PagingResult<PromotionStatusModel> GetAll(QuickSearchModel search, Languages languageId, PagingRequest pagingRequest)
        {
            var qry = _promotionstatusRepository.GetAll();

            if (search != null)
            {
                if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                {
                    qry = ApplayQuickSearch(search, qry);
                }

            }

           
            return Mapper.Map<PagingResult<PromotionStatus>, PagingResult<PromotionStatusModel>>(qry.ToPagingResult(pagingRequest));
        }

        /// <summary>
        /// A row matches when either its Arabic name or its Name contains the term, so "Pro"
        /// matches a row whose Name is "Promoted".
        /// </summary>
        private IQueryable<PromotionStatus> ApplayQuickSearch(QuickSearchModel search, IQueryable<PromotionStatus> query)
        {
            query = query.Where(p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch));
            return query;
        }




        public IList<PromotionStatusModel> GetAllPromotionStatus()
        {
            return Mapper.Map<List<PromotionStatus>, List<PromotionStatusModel>>(_promotionstatusRepository.GetAll().ToList());
        }

        public PromotionStatusModel GetById(int id)
        {
            return Mapper.Map<PromotionStatus, PromotionStatusModel>(_promotionstatusRepository.GetById(id));
        }
        #endregion get

        #region remove
        /// <summary>
        /// The domain service only stages the removal; nothing is persisted until Commit, whose
        /// result is returned.
        /// </summary>
        public int Remove(int id)
        {
            _promotionstatusDomainService.Remove(id);
            return _appraisalUoW.Commit();
        }
        #endregion remove
        #region save

        public int Save(PromotionStatusModel model)
        {
            PromotionStatus promotionstatus = Mapper.Map<PromotionStatusModel, PromotionStatus>(model);
            // A present PromotionStatusCode marks an existing record to edit; a null code means a
            // new record to add.
            if (model.PromotionStatusCode.HasValue)
                _promotionstatusDomainService.Edit(promotionstatus);
            else
                _promotionstatusDomainService.Add(promotionstatus);

            var res = _appraisalUoW.Commit();

            // This is copied after Commit so that any key the entity received during the commit is
            // written back to the caller's model.
            model.PromotionStatusCode = promotionstatus.PromotionStatusCode;
            return res;
        } 
        #endregion save
    }
}
