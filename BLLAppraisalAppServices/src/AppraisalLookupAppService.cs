/*
 * Supplies the fixed option lists of the appraisal screens. Calculation methods and category types
 * are read from their repositories and ordered by code, each projected to its code with both its
 * Arabic and its English name, so the caller picks the language. Element types and evaluation
 * statuses are built in memory from enum values and resource strings, so they need no database
 * call.
 */
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Models.Appraisal;
using Models.Appraisal.Resources;
using Models.Base;
using DALTATOArchitectureBase.Domain.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal.AppServices
{
    /// <summary>
    /// The fixed lists of the appraisal screens: calculation methods and category types from
    /// their tables, element types and evaluation statuses from their codes.
    /// </summary>
    public class AppraisalLookupAppService : IAppraisalLookupAppService
    {
        private readonly IRepository<CalculationMethod> _calculationMethodRepository;
        private readonly IRepository<Domain.Appraisal.DomainModels.CategoryType> _categoryTypeRepository;

        public AppraisalLookupAppService(IRepository<CalculationMethod> calculationMethodRepository,
            IRepository<Domain.Appraisal.DomainModels.CategoryType> categoryTypeRepository)
        {
            _calculationMethodRepository = calculationMethodRepository;
            _categoryTypeRepository = categoryTypeRepository;
        }

        public IList<CalculationMethodModel> GetCalculationMethods()
        {
            // Sorting by code before the projection gives the same order on every call, which
            // keeps dropdowns stable; both names are returned and the screen chooses one.
            return _calculationMethodRepository.GetAll().OrderBy(p => p.CalculationMethodCode).Select(p => new CalculationMethodModel
            {
                CalculationMethodCode = p.CalculationMethodCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name
            }).ToList();
        }

        public IList<CategoryTypeModel> GetCategoryTypes()
        {
            // Same shape as the calculation methods: ordered by code, with both names, and no
            // filter, so every row of the category type table is listed.
            return _categoryTypeRepository.GetAll().OrderBy(p => p.CategoryTypeCode).Select(p => new CategoryTypeModel
            {
                CategoryTypeCode = p.CategoryTypeCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name
            }).ToList();
        }

        /// <summary>
        /// KPI first, then competency: callers drop the second entry to offer KPIs only.
        /// </summary>
        public List<LookupModel> GetElementTypes()
        {
            // The labels are read from the AppraisalElementRes resources at each call, while the
            // codes are the ElementTypeEnum values that elements store.
            return new List<LookupModel>
            {
                new LookupModel { LookupCode = (int)ElementTypeEnum.KPI, LookupName = AppraisalElementRes.KPILabel },
                new LookupModel { LookupCode = (int)ElementTypeEnum.Competency, LookupName = AppraisalElementRes.CompetencyLabel }
            };
        }

        /// <summary>
        /// Status 0 is an evaluation still pending, 1 one that is done.
        /// </summary>
        public List<LookupModel> GetEmployeeEvaluationStatus()
        {
            // The first code comes from EmployeeEvaluationEnum.Opened, but the second is the
            // literal 1, so changing that enum changes only the pending entry.
            return new List<LookupModel>
            {
                new LookupModel { LookupCode = (int)EmployeeEvaluationModel.EmployeeEvaluationEnum.Opened, LookupName = EmployeeEvaluationRes.MsgNotEvaluated },
                new LookupModel { LookupCode = 1, LookupName = EmployeeEvaluationRes.MsgEvaluated }
            };
        }
    }
}
