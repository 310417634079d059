/*
 * Serves the screens that link appraisal elements to a department, section or position for a given
 * evaluation type and period. Reads merge the catalogue of appraisal elements with the saved
 * assignment detail rows, so callers see both the candidate elements and which ones are already
 * chosen. Writes map the incoming model to an entity, hand it to the appraisal element domain
 * service and then commit through the shared appraisal unit of work. The validation method gives
 * callers a separate step that checks minimum element counts against the appraisal category's
 * percentage settings.
 */
using System.Collections.Generic;
using System.Linq;
using DALTATOArchitectureBase.Application.Services;
using DALTATOArchitectureBase.Domain.Repositories;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal;
using Domain.Appraisal.Services;
using Models.Appraisal;
using Models.Base;
using AutoMapper;
using System;
namespace BLL.Appraisal.AppServices
{
    public class DepartmentAppraisalElementAppService : IDepartmentAppraisalElementAppService
    {
        /// <summary>
        /// Unit of work whose Commit persists whatever the domain service changed during
        /// SaveDepartmentAppraisalElements, so saving depends on both sharing the same unit.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IRepository<DepartmentAppraisalElement> _departmentAppraisalElementRepository;
        private readonly IRepository<DepartmentAppraisalElementDetail> _departmentAppraisalElementDetailRepository;
        private readonly IRepository<AppraisalElement> _appraisalElementRepository;
        private readonly IAppraisalElementDomainService _appraisalElementService;
        private readonly IRepository<AppraisalCategory> _appraisalCategoryRepository;
        private readonly IRepository<AppraisalElementSection> _appraisalElementSection;

        

        /// <summary>
        /// All collaborators are supplied by the caller and stored as they are; no query runs until
        /// a public method is called.
        /// </summary>
        public DepartmentAppraisalElementAppService(
         IAppraisalUoW appraisalUoW,
         IRepository<DepartmentAppraisalElement> departmentAppraisalElementRepository,
         IRepository<DepartmentAppraisalElementDetail> departmentAppraisalElementDetailRepository,
         IRepository<AppraisalElement> appraisalElementRepository,
         IAppraisalElementDomainService appraisalElementService,
         IRepository<AppraisalCategory> appraisalCategoryRepository,
         IRepository<AppraisalElementSection> appraisalElementSection
         )
        {
            _appraisalUoW = appraisalUoW;
            _departmentAppraisalElementRepository = departmentAppraisalElementRepository;
            _departmentAppraisalElementDetailRepository = departmentAppraisalElementDetailRepository;
            _appraisalElementRepository = appraisalElementRepository;
            _appraisalElementService = appraisalElementService;
            _appraisalCategoryRepository = appraisalCategoryRepository;
            _appraisalElementSection = appraisalElementSection;
           

        }

        /// <summary>
        /// Builds the element list shown when editing an assignment: every candidate element of the
        /// requested type, each flagged as selected when a saved detail row exists for the exact
        /// search keys.
        /// </summary>
        public IList<DepartmentAppraisalElementDetailModel> GetDepartmentAppraisalElements(
            Languages languageId,
            DepartmentAppraisalElementModel search)

        {
            var result = new List<DepartmentAppraisalElementDetailModel>();
            List<AppraisalElement> resultQueryGeneral;
            // The branch is chosen by which codes are filled in. With a department but no section,
            // candidates come from the section links of every code in SectionCodesList; with a
            // section but no position, from that one section's links; otherwise from the section,
            // position and category filters together.
            if (string.IsNullOrEmpty(search.SectionCode) && !string.IsNullOrEmpty(search.DepartmentCode))
            {
                // Distinct element codes are collected first, so an element linked to several
                // listed sections appears only once in the candidate list.
                var listAppraisalElementCodes = _appraisalElementSection.GetAll().Where(p => search.SectionCodesList.Contains(p.SectionCode)).Select(p => p.AppraisalElementCode)
                    .Distinct().ToList();
                resultQueryGeneral = _appraisalElementRepository.GetAll()
              .Where(p => p.ElementTypeCode == search.ElementTypeCode)
              .Where(p => listAppraisalElementCodes.Contains(p.AppraisalElementCode))
               .ToList();
            }
            else if (string.IsNullOrEmpty(search.PositionCode) && !string.IsNullOrEmpty(search.SectionCode))
            {
                var listAppraisalElementCodes = _appraisalElementSection.GetAll().Where(p => p.SectionCode == search.SectionCode)
                    .Select(p => p.AppraisalElementCode).Distinct().ToList();
                resultQueryGeneral = _appraisalElementRepository.GetAll()
              .Where(p => p.ElementTypeCode == search.ElementTypeCode)
              .Where(p => listAppraisalElementCodes.Contains(p.AppraisalElementCode))
               .ToList();
            }
            else
            {
                // An AppraisalCategoryCode of 0 turns off the category filter. The element must
                // still be linked to both SectionCode and PositionCode, so an empty position code
                // here usually matches nothing.
                resultQueryGeneral = _appraisalElementRepository.GetAll()
                .Where(p => p.ElementTypeCode == search.ElementTypeCode)
                .Where(p => search.AppraisalCategoryCode == 0 || p.AppraisalElementCategories.Select(s => s.AppraisalCategoryCode).Contains(search.AppraisalCategoryCode))
                .Where(p => p.AppraisalElementSections.Select(s => s.SectionCode).Contains(search.SectionCode))
                .Where(p => p.AppraisalElementPositions.Select(s => s.PositionCode).Contains(search.PositionCode)).ToList();
            }
            // Loads the saved detail rows that match all seven search keys exactly; these decide
            // IsSelected and override the catalogue target value.
            var resultQuery = _departmentAppraisalElementDetailRepository.GetAll()
              .Where(p => p.AppraisalElement.ElementTypeCode == search.ElementTypeCode)
              .Where(p => p.DepartmentAppraisalElement.DepartmentCode == search.DepartmentCode)
              .Where(p => p.DepartmentAppraisalElement.SectionCode == search.SectionCode)
              .Where(p => p.DepartmentAppraisalElement.PositionCode == search.PositionCode)
              .Where(p => p.DepartmentAppraisalElement.AppraisalCategoryCode == search.AppraisalCategoryCode)
              .Where(p => p.DepartmentAppraisalElement.EvaluationTypeCode == search.EvaluationTypeCode)
              .Where(p => p.DepartmentAppraisalElement.EvaluationPeriodCode == search.EvaluationPeriodCode).ToList();

            foreach (var appraisalElement in resultQueryGeneral)
            {
               
                // Pairs a candidate with its saved row by element code. If two saved rows share a
                // code, the first one wins.
                var depAppraisalElement = resultQuery.FirstOrDefault(p => p.AppraisalElementCode == appraisalElement.AppraisalElementCode);
                // A missing catalogue target becomes 0 so the fallback below always yields a
                // number.
                var targetValue = appraisalElement.TargetValue??0;
                result.Add(new DepartmentAppraisalElementDetailModel
                {
                    DepartmentAppraisalElementCode = resultQuery.Count == 0 ?0: resultQuery.Select(p => p.DepartmentAppraisalElementCode).FirstOrDefault(),
                    AppraisalElementCode = appraisalElement.AppraisalElementCode,
                    IsBasic = appraisalElement.IsBasic,
                    IsMandatoryValue=appraisalElement.IsMandatoryValue,
                    AppraisalElementName = languageId == Languages.English ? appraisalElement.Arabic_Name : appraisalElement.Name,
                    IsSelected = depAppraisalElement != null,
                    TargetValue =depAppraisalElement?.TargetValue ?? targetValue
                });
            }

            return result;
           
        }

        /// <summary>
        /// Returns the elements an employee is evaluated on. It prefers the saved assignment for
        /// the department, section and position, and falls back to rules on the element catalogue
        /// only when no assignment exists.
        /// </summary>
        public IList<EmployeeEvaluationItemModel> GetPositionsAppraisalElements(
           Languages languageId,
             PositionsAppraisalElementSrch search)

        {
           

            // The included navigation properties allow the projection below to read element names
            // and category links directly.
            var result = _departmentAppraisalElementDetailRepository.GetAllIncluding(p=>p.AppraisalElement,p=>p.AppraisalElement.AppraisalElementCategories)
              .Where(p => p.AppraisalElement.ElementTypeCode == search.ElementTypeCode)
              .Where(p => p.DepartmentAppraisalElement.DepartmentCode == search.DepartmentCode)
              .Where(p => p.DepartmentAppraisalElement.SectionCode == search.SectionCode)
              .Where(p => p.DepartmentAppraisalElement.PositionCode == search.PositionCode)
              .Where(p => p.DepartmentAppraisalElement.EvaluationTypeCode == search.EvaluationTypeCode)
              .Where(p =>  p.DepartmentAppraisalElement.EvaluationPeriodCode == search.EvaluationPeriodCode)
              .Where(p => p.AppraisalElement.IsClosed == search.IsClosed)
              .Where(p =>search.appraisalCategoryCodesList.Contains(p.DepartmentAppraisalElement.AppraisalCategoryCode)).Select(p => new EmployeeEvaluationItemModel
              {
                  AppraisalElementCode = p.AppraisalElementCode,
                  AppraisalElementName = (int)languageId == (int)Languages.English ? p.AppraisalElement.Arabic_Name : p.AppraisalElement.Name,
                  AppraisalElementDescName = (int)languageId == (int)Languages.English ? p.AppraisalElement.DescriptionAr??string.Empty : p.AppraisalElement.DescriptionEn??string.Empty,
                  TargetValue = p.TargetValue ?? 0,
                  SortNumber = p.AppraisalElement.AppraisalElementCategories.Any(x=>p.DepartmentAppraisalElement.AppraisalCategoryCode==x.AppraisalCategoryCode) ? p.AppraisalElement.AppraisalElementCategories.FirstOrDefault(x => p.DepartmentAppraisalElement.AppraisalCategoryCode == x.AppraisalCategoryCode).SortNumber : 0,
                  ElementWeight = p.AppraisalElement.AppraisalElementCategories.Any(x => p.DepartmentAppraisalElement.AppraisalCategoryCode == x.AppraisalCategoryCode)
                  ? p.AppraisalElement.AppraisalElementCategories.FirstOrDefault(x => p.DepartmentAppraisalElement.AppraisalCategoryCode == x.AppraisalCategoryCode).ElementWeight:null,
                  AppraisalElementGroupCode = p.AppraisalElement.AppraisalElementGroupCode??0,
                  AppraisalCategoryCode=p.DepartmentAppraisalElement.AppraisalCategoryCode,
                  AppraisalCategoryName= (int)languageId==(int)Languages.English ? p.DepartmentAppraisalElement.AppraisalCategory.Arabic_Name: p.DepartmentAppraisalElement.AppraisalCategory.Name
              }).OrderBy(x => x.SortNumber).ToList();

            

            // The catalogue fallback runs only when the saved assignment produced no rows at all;
            // a partial saved list is never topped up.
            if(result.Count == 0)
            {
                result = _appraisalElementRepository.GetAll()
              .Where(p => p.ElementTypeCode == search.ElementTypeCode)
                       .Where(p => p.IsClosed == search.IsClosed)
                       .Where(p =>p.ForAllCompany || p.AppraisalElementSections.Where(x=>x.AppraisalElementCode==p.AppraisalElementCode).Select(x=>x.SectionCode).ToList().Contains(search.SectionCode)||
                                   p.AppraisalElementPositions.Where(x => x.AppraisalElementCode == p.AppraisalElementCode).Select(x => x.PositionCode).ToList().Contains(search.PositionCode))
                       .Where(p => p.ForAllCompany || 
                       (p.DependOnEmployee == true? p.AppraisalElementEmployees.Where(x => x.AppraisalElementCode == p.AppraisalElementCode).Select(x => x.EmployeeCode).ToList().Contains(search.EmployeeId):
                        p.AppraisalElementSections.Any(x => x.AppraisalElementCode == p.AppraisalElementCode && x.SectionCode == search.SectionCode) && 
                        p.AppraisalElementSections.FirstOrDefault(x => x.AppraisalElementCode == p.AppraisalElementCode && x.SectionCode == search.SectionCode).ForAllPosition?true:
                        p.AppraisalElementPositions.Where(x => x.AppraisalElementCode == p.AppraisalElementCode).Select(x => x.PositionCode).ToList().Contains(search.PositionCode)))
                       .Where(p => p.AppraisalElementCategories.Any(x =>x.AppraisalElementCode==p.AppraisalElementCode&& search.appraisalCategoryCodesList.Contains(x.AppraisalCategoryCode)))
                       .Select(p => new EmployeeEvaluationItemModel
                       {
                           AppraisalElementCode = p.AppraisalElementCode,
                           AppraisalElementName = (int)languageId == (int)Languages.English ? p.Arabic_Name : p.Name,
                           AppraisalElementDescName = (int)languageId == (int)Languages.English ? p.DescriptionAr ?? string.Empty : p.DescriptionEn ?? string.Empty,
                           TargetValue = p.TargetValue ?? 0,
                           SortNumber = p.AppraisalElementCategories.FirstOrDefault(x=>search.appraisalCategoryCodesList.Contains(x.AppraisalCategoryCode)).SortNumber ,
                           ElementWeight =p.AppraisalElementCategories.FirstOrDefault(x => search.appraisalCategoryCodesList.Contains(x.AppraisalCategoryCode)).ElementWeight,
                           AppraisalElementGroupCode = p.AppraisalElementGroupCode ?? 0,
                           AppraisalCategoryCode = p.AppraisalElementCategories.FirstOrDefault(x => search.appraisalCategoryCodesList.Contains(x.AppraisalCategoryCode)).AppraisalCategoryCode,
                           AppraisalCategoryName = (int)languageId == (int)Languages.English ? p.AppraisalElementCategories.FirstOrDefault(x => search.appraisalCategoryCodesList.Contains(x.AppraisalCategoryCode)).AppraisalCategory.Arabic_Name : p.AppraisalElementCategories.FirstOrDefault(x => search.appraisalCategoryCodesList.Contains(x.AppraisalCategoryCode)).AppraisalCategory.Name
                       }).OrderBy(x => x.SortNumber).ToList();
            }
            return result;

        }


        /// <summary>
        /// Maps the model to an entity and lets the domain service apply the assignment. The return
        /// value is whatever the unit of work's Commit reports.
        /// </summary>
        public int SaveDepartmentAppraisalElements(DepartmentAppraisalElementModel model)
        {
            var entity = Mapper.Map<DepartmentAppraisalElementModel, DepartmentAppraisalElement>(model);
            
            _appraisalElementService.AssignAppraisalElementsToDepartment(entity);
            return _appraisalUoW.Commit();
        }

        /// <summary>
        /// Reads the single stored header for the six identifying keys, together with its detail
        /// rows, and maps it back to a model. This lets callers capture the current state, for
        /// example before saving.
        /// </summary>
        public DepartmentAppraisalElementModel GetDepartmentAppraisalElementsForLog(
            DepartmentAppraisalElementModel search)
        {

            // FirstOrDefault assumes the six keys identify at most one header; if several match,
            // only the first is returned.
            var resultEntity = _departmentAppraisalElementRepository.GetAllIncluding(p => p.DepartmentAppraisalElementDetails)
                .Where(p => p.DepartmentCode == search.DepartmentCode)
                .Where(p => p.SectionCode == search.SectionCode)
                .Where(p => p.PositionCode == search.PositionCode)
                .Where(p => p.EvaluationTypeCode == search.EvaluationTypeCode)
            .Where(p => p.EvaluationPeriodCode == search.EvaluationPeriodCode)
            .Where(p => p.AppraisalCategoryCode == search.AppraisalCategoryCode).FirstOrDefault();
            var resultModel = Mapper.Map<DepartmentAppraisalElement, DepartmentAppraisalElementModel>(resultEntity);
            return resultModel; ;
        }

        /// <summary>
        /// Returns 1 when the selection passes, -1 when there are too few performance indicator
        /// elements, and -2 when there are too few competency elements. The performance indicator
        /// check runs first, so -1 wins when both fail.
        /// </summary>
        public int ValidateDepartmentAppraisalElements(DepartmentAppraisalElementModel model)
        {
            var category = _appraisalCategoryRepository.GetAll().Where(p => p.AppraisalCategoryCode == model.AppraisalCategoryCode)
                  .Select(p => new AppraisalCategoryModel {
                      MinPerformanceIndicatorElements = p.MinPerformanceIndicatorElements,
                      MinCompetencyElements = p.MinCompetencyElements
                  }).FirstOrDefault();
            var kpiElementsCount = model.KpiElementsCount;
            var competencyElementsCount = model.CompetencyElementsCount;
            // An unknown category skips validation and counts as valid.
            if (category == null)
                return 1;
            // Each threshold is a percentage of the available element count. For example, a
            // minimum of 50 with KpiElementsCount 10 gives 50 * 10 / 100 = 5, so selecting 4
            // indicators returns -1. A null minimum becomes 0, so that check can never fail.
            double? perfIndicatoreElements = ((category.MinPerformanceIndicatorElements ?? 0) * kpiElementsCount) / 100;
            double? competencyElements = ((category.MinCompetencyElements ?? 0) * competencyElementsCount) / 100;
            // Only the detail rows in the incoming model are counted, not rows already saved, so
            // the model must carry the full intended selection with each row's element type set.
            if (model.DepartmentAppraisalElementDetails.Count(p => p.ElementTypeCode == (int)Enums.AppraisalElementsType.PerfIndicator) < perfIndicatoreElements)
            {
                return -1;
            }
            // Uses the same rule as above with the competency minimum. For example, a minimum of
            // 40 with CompetencyElementsCount 5 gives 2, so at least two competency rows are
            // needed.
            if (model.DepartmentAppraisalElementDetails.Count(p => p.ElementTypeCode == (int)Enums.AppraisalElementsType.Competency) < competencyElements)
            {
                return -2;
            }
            return 1;
        }


    }
}
