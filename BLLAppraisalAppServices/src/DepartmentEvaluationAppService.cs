/*
 * Serves department evaluations and their weighted appraisal categories to callers, turning stored
 * entities into display models. Reads go through the repositories, either mapped with AutoMapper
 * or projected inline into models. Writes go through the domain service, and then one Commit on
 * the shared unit of work. The category lookups first find the evaluation by type and department,
 * then filter that evaluation's category links.
 */
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Models.Appraisal;
using Models.Base;
using DALTATOArchitectureBase.Application.Services;
using DALTATOArchitectureBase.Domain.Repositories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace BLL.Appraisal.AppServices
{
    public class DepartmentEvaluationAppService : IDepartmentEvaluationAppService
    {
        #region Fields
        /// <summary>
        /// Unit of work shared by every write here; nothing is saved until Commit is called on it.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;
        /// <summary>
        /// Performs the add, edit and remove steps, whose changes are then committed through the
        /// unit of work.
        /// </summary>
        private readonly IDepartmentEvaluationDomainService _departmentEvaluationService;
        private readonly IRepository<DepartmentEvaluation> _departmentEvaluationRepository;
        /// <summary>
        /// Repository of evaluation-to-category links, despite the field name; the two category
        /// lookups query it directly.
        /// </summary>
        private readonly IRepository<DepartmentEvaluationCategory> _departmentEvaluationCategory;
        #endregion
        #region Constructors
        public DepartmentEvaluationAppService(IAppraisalUoW appraisalUoW, IDepartmentEvaluationDomainService departmentEvaluationService, IRepository<DepartmentEvaluation> departmentEvaluationRepository,
            IRepository<DepartmentEvaluationCategory> departmentEvaluationCategory)
        {
            _appraisalUoW = appraisalUoW;
            _departmentEvaluationService = departmentEvaluationService;
            _departmentEvaluationRepository = departmentEvaluationRepository;
            _departmentEvaluationCategory = departmentEvaluationCategory;
        }
        #endregion

        #region exposed method

        #region Get

        public DepartmentEvaluationModel GetById(int id)
        {
            // Loads the evaluation with its category links so the mapped model carries them;
            // Single throws when no evaluation has this code.
            return AutoMapper.Mapper.Map<DepartmentEvaluation, DepartmentEvaluationModel>(_departmentEvaluationRepository.GetAllIncluding(p => p.DepartmentEvaluationCategories).Single(p => p.DepartmentEvaluationCode == id));
        }

        /// <summary>
        /// Lighter list than GetById: categories are not loaded, and only the evaluation type name
        /// is localized.
        /// </summary>
        public IList<DepartmentEvaluationModel> GetAll(Languages languageId)
        {
            return _departmentEvaluationRepository.GetAll()
                .Select(p => new DepartmentEvaluationModel()
                {
                    DepartmentEvaluationCode = p.DepartmentEvaluationCode,
                    DepartmentCode = p.DepartmentCode,
                    EvaluationTypeCode = p.EvaluationTypeCode,
                    EvaluationTypeName = (int)languageId == (int)Languages.Arabic ? p.EvaluationType.Arabic_Name : p.EvaluationType.Name,
                    CreationDate = p.CreationDate,
                    CreationDateHijri = p.CreationDateHijri
                })
                .ToList();
        }

        #endregion

        #region Mutations
        public int Save(DepartmentEvaluationModel model)
        {
            DepartmentEvaluation evaluation = AutoMapper.Mapper.Map<DepartmentEvaluationModel, DepartmentEvaluation>(model);
            // A null code marks a new evaluation, so it is added; any code routes to Edit.
            if (model.DepartmentEvaluationCode != null)
            {
                _departmentEvaluationService.Edit(evaluation);

            }
            else
            {
                _departmentEvaluationService.Add(evaluation);
            }
            // The key is copied back only after Commit, so the caller's model holds the
            // evaluation's code after an add. The result is whatever Commit returns.
            int result = _appraisalUoW.Commit();
            model.DepartmentEvaluationCode = evaluation.DepartmentEvaluationCode;
            return result;
        }

        public int Remove(int id)
        {
            _departmentEvaluationService.Remove(id);
            return _appraisalUoW.Commit();
        }
        #endregion

        #endregion

        #region Controls Methods
        /// <summary>
        /// Each search field that is null or empty drops its filter. For example, with only
        /// SrchDepartmentCode "D1" set, this returns the first evaluation of D1 of any type and
        /// period. With no fields set, it returns the first evaluation stored.
        /// </summary>
        public DepartmentEvaluationModel GetDepartmentEvaluationType(DepartmentEvaluationSearch search)
        {
            return AutoMapper.Mapper.Map<DepartmentEvaluation, DepartmentEvaluationModel>(_departmentEvaluationRepository.GetAllIncluding(p => p.DepartmentEvaluationCategories)
            .Where(p => search.SrchEvaluationTypeCode == null || p.EvaluationTypeCode == search.SrchEvaluationTypeCode)
            .Where(p => search.SrchEvaluationPeriod == null || p.EvaluationPeriodCode == search.SrchEvaluationPeriod)
            .Where(p => string.IsNullOrEmpty(search.SrchDepartmentCode) || p.DepartmentCode == search.SrchDepartmentCode)
            .Where(p => string.IsNullOrEmpty(search.SrchSectionCode) || p.SectionCode == search.SrchSectionCode)
            .Where(p => string.IsNullOrEmpty(search.SrchPositionCode) || p.PositionCode == search.SrchPositionCode)
            .FirstOrDefault());

        }

        public IList<EvaluationTypeCategoryModel> GetDepartmentEvaluationTypeCategories(string departmentCode, int evaluationTypeCode, Languages languageId, bool? isCalculated, int? categoryTypeCode = null)
        {
            // Takes the first evaluation with this type and department; with none, an empty list
            // is returned rather than null.
            var evaluation = _departmentEvaluationRepository.GetAll().FirstOrDefault(p => p.EvaluationTypeCode == evaluationTypeCode && p.DepartmentCode == departmentCode);
            if (evaluation != null)
            {

                int departmentEvaluationCode = evaluation.DepartmentEvaluationCode;
                return _departmentEvaluationCategory.GetAll()
                .Where(p => p.DepartmentEvaluationCode == departmentEvaluationCode)
                .Where(p => isCalculated == null || p.AppraisalCategory.IsCalculated == isCalculated)
                .Where(p => categoryTypeCode == null || p.AppraisalCategory.AppraisalCategoryTypes.FirstOrDefault().CategoryTypeCode == categoryTypeCode)
                .Select(p => new EvaluationTypeCategoryModel()
                {
                    AppraisalCategoryName = (int)languageId == (int)Languages.English ? p.AppraisalCategory.Name : p.AppraisalCategory.Arabic_Name,
                    IsMandatory = p.IsMandatory,
                    Percentage = p.Percentage,
                    AppraisalCategoryCode = p.AppraisalCategoryCode,
                })
                .ToList<EvaluationTypeCategoryModel>();
            }
            return new List<EvaluationTypeCategoryModel>();
        }

        public IList<EvaluationTypeCategoryModel> GetDepartmentEvaluationTypePresidentsCategories(string departmentCode, int evaluationTypeCode, Languages languageId)
        {
            var evaluation = _departmentEvaluationRepository.GetAll().FirstOrDefault(p => p.EvaluationTypeCode == evaluationTypeCode && p.DepartmentCode == departmentCode);
            if (evaluation != null)
            {

                int departmentEvaluationCode = evaluation.DepartmentEvaluationCode;
                // Keeps categories that have the Presidents type among any of their types and are
                // not calculated; it has no language-independent filters beyond that.
                return _departmentEvaluationCategory.GetAll()
                .Where(p => p.DepartmentEvaluationCode == departmentEvaluationCode)
                .Where(p => p.AppraisalCategory.AppraisalCategoryTypes.Any(x => x.CategoryTypeCode == (int)CategoryType.Presidents))
                .Where(p => p.AppraisalCategory.IsCalculated == false)
                .Select(p => new EvaluationTypeCategoryModel()
                {
                    AppraisalCategoryName = (int)languageId == (int)Languages.English ? p.AppraisalCategory.Name : p.AppraisalCategory.Arabic_Name,
                    IsMandatory = p.IsMandatory,
                    Percentage = p.Percentage,
                    AppraisalCategoryCode = p.AppraisalCategoryCode,
                })
                .ToList<EvaluationTypeCategoryModel>();
            }
            return new List<EvaluationTypeCategoryModel>();
        }
        #endregion
    }
}
