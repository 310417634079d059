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
    /// <summary>
    /// Application service for appraisal categories: each with its Arabic and English names, its
    /// calculation method and the category types (who evaluates) it is linked to.
    /// </summary>
    public class AppraisalCategoryAppService : IAppraisalCategoryAppService, IApplicationService
    {
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IAppraisalCategoryDomainService _appraisalCategoryService;
        private readonly IRepository<AppraisalCategory> _appraisalCategoryRepository;
        private readonly IRepository<AppraisalCategoryType> _appraisalCategoryTypeRepository;
        private readonly IRepository<Domain.Appraisal.DomainModels.CategoryType> _categoryTypeRepository;
        private readonly IRepository<CalculationMethod> _calculationMethodRepository;
        private readonly IRepository<AppraisalElementCategory> _appraisalElementCategoryRepository;
        private readonly IRepository<EvaluationTypeCategory> _evaluationTypeCategoryRepository;

        public AppraisalCategoryAppService(IAppraisalUoW appraisalUoW, IAppraisalCategoryDomainService appraisalCategoryService,
            IRepository<AppraisalCategory> appraisalCategoryRepository, IRepository<AppraisalCategoryType> appraisalCategoryTypeRepository,
            IRepository<Domain.Appraisal.DomainModels.CategoryType> categoryTypeRepository, IRepository<CalculationMethod> calculationMethodRepository,
            IRepository<AppraisalElementCategory> appraisalElementCategoryRepository, IRepository<EvaluationTypeCategory> evaluationTypeCategoryRepository)
        {
            _appraisalUoW = appraisalUoW;
            _appraisalCategoryService = appraisalCategoryService;
            _appraisalCategoryRepository = appraisalCategoryRepository;
            _appraisalCategoryTypeRepository = appraisalCategoryTypeRepository;
            _categoryTypeRepository = categoryTypeRepository;
            _calculationMethodRepository = calculationMethodRepository;
            _appraisalElementCategoryRepository = appraisalElementCategoryRepository;
            _evaluationTypeCategoryRepository = evaluationTypeCategoryRepository;
        }

        /// <summary>
        /// The category with its category types; null when no category has this code.
        /// </summary>
        public AppraisalCategoryModel GetById(int id)
        {
            var entity = _appraisalCategoryRepository.GetAllIncluding(p => p.AppraisalCategoryTypes)
                .FirstOrDefault(p => p.AppraisalCategoryCode == id);
            return AutoMapper.Mapper.Map<AppraisalCategory, AppraisalCategoryModel>(entity);
        }

        /// <summary>
        /// One page of categories, narrowed by the quick search text on either name, with the name
        /// of the calculation method in the given language.
        /// </summary>
        public PagingResult<AppraisalCategoryModel> GetAll(QuickSearchModel search, Languages languageId, PagingRequest pagingRequest)
        {
            var query = _appraisalCategoryRepository.GetAll();
            if (search != null && search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                query = query.Where(p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch));

            var methods = _calculationMethodRepository.GetAll();
            return query.Select(p => new AppraisalCategoryModel
            {
                AppraisalCategoryCode = p.AppraisalCategoryCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
                IsCalculated = p.IsCalculated,
                CalculationMethodCode = p.CalculationMethodCode,
                CalculationMethodName = methods.Where(m => m.CalculationMethodCode == p.CalculationMethodCode)
                    .Select(m => languageId == Languages.Arabic ? m.Arabic_Name : m.Name).FirstOrDefault(),
                AppraisalGrade = p.AppraisalGrade,
                CategoryNature = p.CategoryNature,
                ForManagers = p.ForManagers
            }).ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// Adds the category with its types when it has no code yet, otherwise edits it and
        /// replaces its types. An edit that changes nothing is reported as 1, so the caller reads
        /// it as saved; the new code is copied back to the model.
        /// </summary>
        public int Save(AppraisalCategoryModel model)
        {
            var entity = AutoMapper.Mapper.Map<AppraisalCategoryModel, AppraisalCategory>(model);
            if (model.AppraisalCategoryCode != null)
            {
                foreach (var categoryType in entity.AppraisalCategoryTypes)
                    categoryType.AppraisalCategoryCode = entity.AppraisalCategoryCode;
                _appraisalCategoryService.Edit(entity);
            }
            else
            {
                _appraisalCategoryService.Add(entity);
            }

            var result = _appraisalUoW.Commit();
            if (model.AppraisalCategoryCode != null && result == 0)
                result = 1;
            model.AppraisalCategoryCode = entity.AppraisalCategoryCode;
            return result;
        }

        /// <summary>
        /// A category that appraisal elements or evaluation types use is not deleted: -1 says so.
        /// Otherwise the category and its type links are removed.
        /// </summary>
        public int Remove(int id)
        {
            if (_appraisalElementCategoryRepository.Any(p => p.AppraisalCategoryCode == id)
                || _evaluationTypeCategoryRepository.Any(p => p.AppraisalCategoryCode == id))
                return -1;
            _appraisalCategoryService.Remove(id);
            return _appraisalUoW.Commit();
        }

        public IList<AppraisalCategoryModel> GetAppraisalCategories()
        {
            return ToListModels(_appraisalCategoryRepository.GetAll());
        }

        /// <summary>
        /// The categories that are, or are not, calculated (rather than evaluated item by item).
        /// </summary>
        public IList<AppraisalCategoryModel> GetAppraisalCategories(bool isCalculated)
        {
            return ToListModels(_appraisalCategoryRepository.GetAll().Where(p => p.IsCalculated == isCalculated));
        }

        public IList<AppraisalCategoryModel> GetAppraisalCategoriesForManagers()
        {
            return ToListModels(_appraisalCategoryRepository.GetAll().Where(p => p.ForManagers));
        }

        /// <summary>
        /// The category types linked to one category.
        /// </summary>
        public IList<CategoryTypeModel> GetCategoryType(int appraisalCategoryCode)
        {
            return GetCategoryType(new List<int> { appraisalCategoryCode });
        }

        /// <summary>
        /// The category types linked to any of the categories, each once, in code order.
        /// </summary>
        public IList<CategoryTypeModel> GetCategoryType(List<int> appraisalCategoryCodes)
        {
            var typeCodes = _appraisalCategoryTypeRepository.GetAll()
                .Where(p => appraisalCategoryCodes.Contains(p.AppraisalCategoryCode))
                .Select(p => p.CategoryTypeCode)
                .Distinct()
                .ToList();
            return _categoryTypeRepository.GetAll()
                .Where(p => typeCodes.Contains(p.CategoryTypeCode))
                .OrderBy(p => p.CategoryTypeCode)
                .Select(p => new CategoryTypeModel
                {
                    CategoryTypeCode = p.CategoryTypeCode,
                    Arabic_Name = p.Arabic_Name,
                    Name = p.Name
                }).ToList();
        }

        private static IList<AppraisalCategoryModel> ToListModels(IQueryable<AppraisalCategory> query)
        {
            return query.Select(p => new AppraisalCategoryModel
            {
                AppraisalCategoryCode = p.AppraisalCategoryCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
                IsCalculated = p.IsCalculated,
                CalculationMethodCode = p.CalculationMethodCode,
                AppraisalGrade = p.AppraisalGrade,
                CategoryNature = p.CategoryNature,
                ForManagers = p.ForManagers,
                MinElementsCount = p.MinElementsCount,
                MaxElementsCount = p.MaxElementsCount
            }).ToList();
        }
    }
}
