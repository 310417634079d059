/*
 * Serves appraisal element groups as AppraisalElementGroupModel objects. Reads query the
 * repository and project rows into models. Save and Remove pass changes to the domain service, and
 * the changes are only written by the appraisal unit of work's Commit that follows. Each
 * domain-service call must stay paired with its Commit.
 */
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Models.Appraisal;
using Models.Base;
using DALTATOArchitectureBase.Application.Services;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal.AppServices
{
    public class AppraisalElementGroupAppService : IAppraisalElementGroupAppService, IApplicationService
    {
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IAppraisalElementGroupDomainService _appraisalElementGroupService;
        private readonly IRepository<Domain.Appraisal.DomainModels.AppraisalElementGroup> _appraisalElementGroupRepository;
        public AppraisalElementGroupAppService(IAppraisalUoW appraisalUoW, IAppraisalElementGroupDomainService appraisalElementGroupService, IRepository<Domain.Appraisal.DomainModels.AppraisalElementGroup> appraisalCategoryRepository)
        {
            this._appraisalUoW = appraisalUoW;
            this._appraisalElementGroupService = appraisalElementGroupService;
            this._appraisalElementGroupRepository = appraisalCategoryRepository;
        }

        public AppraisalElementGroupModel GetById(int id)
        {
            // Looks the group up by AppraisalElementGroupCode and maps the entity with AutoMapper,
            // so a mapping for this entity and model pair must be configured.
            return AutoMapper.Mapper.Map<Domain.Appraisal.DomainModels.AppraisalElementGroup, AppraisalElementGroupModel>(_appraisalElementGroupRepository.Single(p => p.AppraisalElementGroupCode == id));
        }

        public IList<AppraisalElementGroupModel> GetElementGroupByCodes(Languages languageId, List<int> appraisalElementGroupCodes)
        {
            // Codes that match no group are skipped. The single AppraisalElementGroupName holds
            // Arabic_Name when languageId is Arabic and Name for every other language.
            return _appraisalElementGroupRepository.GetAll().Where(p => appraisalElementGroupCodes.Contains(p.AppraisalElementGroupCode)).Select(p => new AppraisalElementGroupModel
            {
                AppraisalElementGroupCode = p.AppraisalElementGroupCode,
                AppraisalElementGroupName = languageId == Languages.Arabic ? p.Arabic_Name : p.Name
            }).ToList();
        }

        /// <summary>
        /// Get All element groups interface
        /// </summary>
        /// <returns>A pagination object of the element groups</returns>
        public PagingResult<AppraisalElementGroupModel> GetAll(QuickSearchModel search, Languages languageId, PagingRequest pagingRequest)
        {
            var query = _appraisalElementGroupRepository.GetAll();


            // Filtering applies only when quick search is switched on and the text is non-empty;
            // otherwise every group is paged.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = ApplayQuickSearch(search, query);
            }
            // Rows are projected before paging, so ToPagingResult works on models, and
            // pagingRequest picks the slice returned.
            var result = query.Select(p => new AppraisalElementGroupModel
            {
                AppraisalElementGroupCode = p.AppraisalElementGroupCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
            }).ToPagingResult(pagingRequest);

            return result;
        }
        private IQueryable<Domain.Appraisal.DomainModels.AppraisalElementGroup> ApplayQuickSearch(QuickSearchModel search, IQueryable<Domain.Appraisal.DomainModels.AppraisalElementGroup> query)
        {

            // A group matches when either of its names contains the search text.
            query = query.Where(p => (p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)));

            return query;
        }


        /// <summary>
        /// Save element group
        /// </summary>
        /// <param name="model">the element group information</param>
        /// <returns>Number of state entries written to the underlying database</returns>
        public int Save(AppraisalElementGroupModel model)
        {
            var category = AutoMapper.Mapper.Map<AppraisalElementGroupModel, Domain.Appraisal.DomainModels.AppraisalElementGroup>(model);
            // A null code marks a new group to add; any other value is sent to Edit, even one that
            // matches no row.
            if (model.AppraisalElementGroupCode != null)
            {
                _appraisalElementGroupService.Edit(category);
            }
            else
            {
                _appraisalElementGroupService.Add(category);
            }

            var result = _appraisalUoW.Commit();

            // An edit that changes nothing writes zero entries, and reporting 1 lets callers treat
            // it as success. A new group returns the real count.
            if (model.AppraisalElementGroupCode != null && result == 0)
                result = 1;

            // Read after Commit, so a code given to a new group while saving is handed back to the
            // caller through the model.
            model.AppraisalElementGroupCode = category.AppraisalElementGroupCode;

            return result;
        }

        /// <summary>
        /// Remove element group
        /// </summary>
        /// <param name="id">the identifier of the element group</param>
        /// <returns>Number of state entries written to the underlying database </returns>
        public int Remove(int id)
        {
            // The domain service only stages the removal; the Commit below writes it, and the
            // entry count is returned.
            _appraisalElementGroupService.Remove(id);
            var result = _appraisalUoW.Commit();
            return result;
        }

        /// <summary>
        /// Get All element groups 
        /// </summary>
        /// <returns>A list of all element groups</returns>
        public IList<AppraisalElementGroupModel> GetAllAppraisalElementGroup()
        {
            // Returns every group, unfiltered and unpaged, with both names filled.
            return _appraisalElementGroupRepository.GetAll().Select(p => new AppraisalElementGroupModel
            {
                AppraisalElementGroupCode = p.AppraisalElementGroupCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
            }).ToList();
        }

    }
}
