/*
 * Reads appraisal elements and their category, section, level, position and employee link rows
 * through repositories, mapping them to models, and saves or removes elements through the domain
 * service followed by a unit-of-work commit. GetAppraisalElement composes a filtered query and
 * pages it only at the end. Two checks guard category data: sort numbers must not clash within a
 * category and element type, and the summed element weights in a category must not pass 100. Save
 * does not call either check itself, so they have to be run separately before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Appraisal.AppServices;
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Models.Appraisal;
using Models.Common;
using DALTATOArchitectureBase.Application.Services;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Paging;
using System.Linq.Expressions;

namespace BLL.Appraisal.AppServices
{
    public class AppraisalElementAppService : IAppraisalElementAppService
    {
        /// <summary>
        /// Save and Remove only stage changes through the domain service; this unit of work
        /// persists them, and its Commit result is what those methods return.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IAppraisalElementDomainService _appraisalElementService;
        private readonly IRepository<AppraisalElement> _appraisalElementRepository;
        private readonly IRepository<AppraisalElementCategory> _appraisalElementCategoryRepository;
        private readonly IRepository<AppraisalElementSection> _appraisalElementSectionRepository;
        private readonly IRepository<AppraisalElementLevel> _appraisalElementLevelRepository;
        private readonly IRepository<AppraisalElementPosition> _appraisalElementPositionRepository;
        private readonly IRepository<AppraisalElementEmployee> _appraisalElementEmployeeRepository;

        public AppraisalElementAppService(IAppraisalUoW appraisalUoW, IAppraisalElementDomainService appraisalElementService, IRepository<AppraisalElement> appraisalElementRepository, IRepository<AppraisalElementCategory> appraisalElementCategoryRepository, IRepository<AppraisalElementSection> appraisalElementSectionRepository, IRepository<AppraisalElementPosition> appraisalElementPositionRepository, IRepository<AppraisalElementEmployee> appraisalElementEmployeeRepository, IRepository<AppraisalElementLevel> appraisalElementLevelRepository)
        {
            _appraisalUoW = appraisalUoW;
            _appraisalElementService = appraisalElementService;
            _appraisalElementRepository = appraisalElementRepository;
            _appraisalElementCategoryRepository = appraisalElementCategoryRepository;
            _appraisalElementSectionRepository = appraisalElementSectionRepository;
            _appraisalElementPositionRepository = appraisalElementPositionRepository;
            _appraisalElementEmployeeRepository = appraisalElementEmployeeRepository;
            _appraisalElementLevelRepository = appraisalElementLevelRepository;
        }

        public AppraisalElementModel GetById(int id)
        {
            return Mapper.Map<AppraisalElement, AppraisalElementModel>(_appraisalElementRepository.GetById(id));
        }

        public IList<AppraisalElementModel> GetAll()
        {
            // Only the listed fields are projected, so model properties such as ForManagers and
            // IsClosed keep their default values in this list.
            return _appraisalElementRepository.GetAll().Select(p => new AppraisalElementModel
            {
                AppraisalElementCode = p.AppraisalElementCode,
                AppraisalElementGroupCode = p.AppraisalElementGroupCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
                IsBasic = p.IsBasic,
                ElementTypeCode = p.ElementTypeCode,
                DependOnEmployee = p.DependOnEmployee
            }).ToList();
        }

        /// <summary>
        /// Returns 1 for a category with no rows, otherwise the highest SortNumber plus one; for
        /// stored numbers 1, 2 and 5 the result is 6. The Any check comes first because Max over an
        /// empty set of non-nullable values throws. Unlike CheckDuplicateForSortNumber, rows of
        /// every element type are counted here.
        /// </summary>
        public int GetNextSortNumber(int appraisalCategoryCode)
        {
            if (!_appraisalElementCategoryRepository.GetAll().Any(x => x.AppraisalCategoryCode == appraisalCategoryCode))
                return 1;

            return _appraisalElementCategoryRepository.GetAll().Where(x => x.AppraisalCategoryCode == appraisalCategoryCode).Select(p => p.SortNumber).Max() + 1;
        }

        public int GetAppraisalElementCountByCategoryCode(int appraisalCategoryCode, int userCode)
        {
            // Counts elements created by the given user that link to the category; an element
            // counts once however many matching links it has.
            return _appraisalElementRepository
                .GetAll()
                .Where(x => x.CreatedBy == userCode)
                .Where(p => p.AppraisalElementCategories.Any(x => x.AppraisalCategoryCode == appraisalCategoryCode))
                .Count();
        }

        public PagingResult<AppraisalElementModel> GetAppraisalElement(AppraisalElementSearch search, PagingRequest pagingRequest)
        {
            var qurey = _appraisalElementRepository.GetAllIncluding(x => x.AppraisalElementEmployees);

            // Quick search replaces the detailed filters instead of adding to them. If
            // IsQuickSearch is set but the text is empty, the detailed filters are used instead.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                qurey = ApplayQuickSearch(search, qurey);
            }
            else
            {
                // Each filter is skipped when its search value is null or empty, so an empty
                // search returns every element before the employee restriction below.
                qurey = qurey
                .Where(p => search.SrchElementTypeCode == null || p.ElementTypeCode == search.SrchElementTypeCode)
                .Where(p => string.IsNullOrEmpty(search.SrchSectionCode) || p.AppraisalElementSections.Any(x => x.SectionCode == search.SrchSectionCode))
                .Where(p => string.IsNullOrEmpty(search.SrchPositionCode) || p.AppraisalElementPositions.Any(x => x.PositionCode == search.SrchPositionCode))
                .Where(p => search.SrchEmployeeCode == null || p.AppraisalElementEmployees.Any(x => x.EmployeeCode == search.SrchEmployeeCode))
                .Where(p => search.SrchAppraisalCategoryCode == null || p.AppraisalElementCategories.Any(x => x.AppraisalCategoryCode == search.SrchAppraisalCategoryCode));
            }

            // This restriction applies after either search path. Elements that depend on employees
            // are kept only if at least one linked employee is in UserEmployees, so an empty
            // UserEmployees list drops all of them.
            return qurey
                .Where(p => !p.DependOnEmployee || p.AppraisalElementEmployees.Any(x => search.UserEmployees.Contains(x.EmployeeCode)))
                .Select(p => new AppraisalElementModel
                {
                    AppraisalElementCode = p.AppraisalElementCode,
                    AppraisalElementGroupCode = p.AppraisalElementGroupCode,
                    Arabic_Name = p.Arabic_Name,
                    Name = p.Name,
                    IsBasic = p.IsBasic,
                    ElementTypeCode = p.ElementTypeCode,
                    DependOnEmployee = p.DependOnEmployee,
                    ForManagers = p.AppraisalElementCategories.Any(x => x.AppraisalCategory.ForManagers),
                    IsClosed = p.IsClosed
                })
                .ToPagingResult(pagingRequest);
        }

        private IQueryable<AppraisalElement> ApplayQuickSearch(AppraisalElementSearch search, IQueryable<AppraisalElement> query)
        {
            // An element matches when either its Arabic or its other name contains the text.
            query = query.Where(p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch));
            return query;
        }

        public int Save(AppraisalElementModel model)
        {
            var appraisalElement = Mapper.Map<AppraisalElementModel, AppraisalElement>(model);
            // A model with a code is treated as an existing element to edit; one without a code is
            // added as new.
            if (model.AppraisalElementCode.HasValue)
            {
                _appraisalElementService.Edit(appraisalElement);
            }
            else
            {
                _appraisalElementService.Add(appraisalElement);
            }

            var result = _appraisalUoW.Commit();
            // The code is copied back only after Commit, so the caller's model carries whatever
            // key the entity holds once changes are saved.
            model.AppraisalElementCode = appraisalElement.AppraisalElementCode;

            return result;
        }

        /// <summary>
        /// Checks each category row of the element against stored rows, stopping at the first clash
        /// and reporting that row's category code through the out value. An empty list returns
        /// false with code 0.
        /// </summary>
        public bool CheckDuplicateForSortNumber(List<AppraisalElementCategoryModel> appraisalElementCategoriesModelLst
            , int elementTypeCode, out int appraisalCategoryCode)
        {
            foreach (var appraisalElementCategoriesModel in appraisalElementCategoriesModelLst)
            {
                // An element code of 0 marks a new element, so any stored row with the same
                // category, sort number and element type is a clash. Otherwise the element's own
                // rows are excluded, so re-saving it unchanged does not clash with itself.
                var chk = appraisalElementCategoriesModel.AppraisalElementCode == 0 ?
                    _appraisalElementCategoryRepository.Any(p => p.AppraisalCategoryCode == appraisalElementCategoriesModel.AppraisalCategoryCode
                                                        && p.SortNumber == appraisalElementCategoriesModel.SortNumber
                                                        && p.AppraisalElement.ElementTypeCode == elementTypeCode
                               ) :
                    _appraisalElementCategoryRepository.Any(p => p.AppraisalCategoryCode == appraisalElementCategoriesModel.AppraisalCategoryCode
                                                     && p.SortNumber == appraisalElementCategoriesModel.SortNumber
                                                     && p.AppraisalElementCode != appraisalElementCategoriesModel.AppraisalElementCode
                                            && p.AppraisalElement.ElementTypeCode == elementTypeCode
                            );
                if (chk)
                {
                    appraisalCategoryCode = appraisalElementCategoriesModel.AppraisalCategoryCode;
                    return true;
                }
            }
            appraisalCategoryCode = 0;
            return false;
        }

        /// <summary>
        /// Returns true with the offending category, and the position or employee where one
        /// applies, once any summed weight passes 100. The sum is the element's new weight plus the
        /// stored weights of the other elements in the same scope. For example, stored weights 40
        /// and 35 in category 3 plus a new weight of 30 give 105, so the result is true with
        /// category 3. A total of exactly 100 passes.
        /// </summary>
        public bool CheckExceedMaxElementWeight(AppraisalElementModel appraisalElementModel, int weightElementDependOn
            , out int appraisalCategoryCode, out string posCode, out int empCode)
        {
            // Company-wide elements are compared only against other company-wide elements in each
            // category; position and employee links are ignored on this path.
            if (appraisalElementModel.ForAllCompany)
            {
                foreach (var appraisalElementCategoriesModel in appraisalElementModel.AppraisalElementCategories)
                {
                    // This is passed as a query into Contains below rather than loaded into memory
                    // first.
                    var appraisalElementCodes = _appraisalElementRepository
                        .GetAll()
                        .Where(p => p.ForAllCompany)
                        .Select(x => x.AppraisalElementCode);
                    var sum = _appraisalElementCategoryRepository
                        .GetAll()
                        .Where(p => p.AppraisalCategoryCode == appraisalElementCategoriesModel.AppraisalCategoryCode)
                        .Where(p => appraisalElementCodes.Contains(p.AppraisalElementCode))
                        .Where(p => p.AppraisalElementCode != appraisalElementCategoriesModel.AppraisalElementCode)
                        .Sum(x => x.ElementWeight) +
                        appraisalElementCategoriesModel.ElementWeight;
                    double maxWeght = 100;
                    if (sum > maxWeght)
                    {
                        appraisalCategoryCode = appraisalElementCategoriesModel.AppraisalCategoryCode;
                        posCode = "";
                        empCode = 0;
                        return true;
                    }
                }
            }
            else if (weightElementDependOn == (byte)Common.WeightElementDependOn.position)
            {
                // With no positions linked, the inner loop never runs and this path reports no
                // excess.
                var positionCodes = appraisalElementModel.AppraisalElementPositions.Select(x => x.PositionCode).ToList();
                foreach (var appraisalElementCategoriesModel in appraisalElementModel.AppraisalElementCategories)
                {
                    foreach (var positionCode in positionCodes)
                    {
                        // Holds the elements linked to this position; only their weights in the
                        // current category are summed.
                        var appraisalElementCodes = _appraisalElementPositionRepository
                           .GetAll()
                           .Where(p => p.PositionCode == positionCode)
                           .Select(x => x.AppraisalElementCode);
                        var sum = _appraisalElementCategoryRepository
                            .GetAll()
                            .Where(p => p.AppraisalCategoryCode == appraisalElementCategoriesModel.AppraisalCategoryCode)
                            .Where(p => appraisalElementCodes.Contains(p.AppraisalElementCode))
                            .Where(p => p.AppraisalElementCode != appraisalElementCategoriesModel.AppraisalElementCode)
                            .Sum(x => x.ElementWeight) +
                            appraisalElementCategoriesModel.ElementWeight;
                        double maxWeght = 100;
                        if (sum > maxWeght)
                        {
                            appraisalCategoryCode = appraisalElementCategoriesModel.AppraisalCategoryCode;
                            // Reports the position whose total passed the limit; the employee out
                            // value stays 0.
                            posCode = positionCode;
                            empCode = 0;
                            return true;
                        }
                    }
                }
            }
            else
            {
                // With no employees linked, nothing is checked and the method returns false.
                var employeeCodes = appraisalElementModel.AppraisalElementEmployees.Select(x => x.EmployeeCode).ToList();
                foreach (var appraisalElementCategoriesModel in appraisalElementModel.AppraisalElementCategories)
                {
                    foreach (var employeeCode in employeeCodes)
                    {
                        var appraisalElementCodes = _appraisalElementEmployeeRepository
                           .GetAll()
                           .Where(p => p.EmployeeCode == employeeCode)
                           .Select(x => x.AppraisalElementCode);
                        var sum = _appraisalElementCategoryRepository
                            .GetAll()
                            .Where(p => p.AppraisalCategoryCode == appraisalElementCategoriesModel.AppraisalCategoryCode)
                            .Where(p => appraisalElementCodes.Contains(p.AppraisalElementCode))
                            .Where(p => p.AppraisalElementCode != appraisalElementCategoriesModel.AppraisalElementCode)
                            .Sum(x => x.ElementWeight) +
                            appraisalElementCategoriesModel.ElementWeight;
                        double maxWeght = 100;
                        if (sum > maxWeght)
                        {
                            appraisalCategoryCode = appraisalElementCategoriesModel.AppraisalCategoryCode;
                            posCode = "";
                            // Reports the employee whose total passed the limit; the position out
                            // value stays empty.
                            empCode = employeeCode;
                            return true;
                        }
                    }
                }
            }

            // No limit was passed, so every out value is reset to its neutral value.
            appraisalCategoryCode = 0;
            posCode = "";
            empCode = 0;
            return false;
        }

        public int Remove(int id)
        {
            // The removal is only persisted by the following Commit, whose result is returned.
            _appraisalElementService.Remove(id);
            return _appraisalUoW.Commit();
        }

        public AppraisalElementModel GetEntityLog(int id)
        {
            // All four link collections are loaded with the element. Single throws when no
            // element, or more than one, has the code, unlike GetById.
            return Mapper.Map<AppraisalElement, AppraisalElementModel>(
                                                    _appraisalElementRepository.GetAllIncluding(p => p.AppraisalElementCategories
                                                                                            , p => p.AppraisalElementSections
                                                                                            , p => p.AppraisalElementPositions
                                                                                            , p => p.AppraisalElementEmployees).Single(p => p.AppraisalElementCode == id));
        }

        public IList<int> GetAppraisalElementCategories(int? appraisalElementCode)
        {
            // Returns only the category codes; use GetAppraisalElementCategoriesLst for the
            // weights and sort numbers.
            return _appraisalElementCategoryRepository.GetAll().Where(p => p.AppraisalElementCode == appraisalElementCode).
                                        Select(p => p.AppraisalCategoryCode).ToList();
        }
        public List<AppraisalElementCategoryModel> GetAppraisalElementCategoriesLst(int? appraisalElementCode)
        {
            // Returns full category rows as the same model type that CheckDuplicateForSortNumber
            // takes.
            return Mapper.Map<List<AppraisalElementCategory>, List<AppraisalElementCategoryModel>>(_appraisalElementCategoryRepository.GetAll().
                  Where(p => p.AppraisalElementCode == appraisalElementCode).ToList());
        }


        public IList<AppraisalElementSectionModel> GetAppraisalElementSections(int? appraisalElementCode)
        {
            return Mapper.Map<List<AppraisalElementSection>, List<AppraisalElementSectionModel>>(_appraisalElementSectionRepository.GetAll().Where(p => p.AppraisalElementCode == appraisalElementCode).ToList());
        }

        public IList<AppraisalElementLevelModel> GetAppraisalElementLevels(int? appraisalElementCode)
        {
            return Mapper.Map<List<AppraisalElementLevel>, List<AppraisalElementLevelModel>>(_appraisalElementLevelRepository.GetAll().Where(p => p.AppraisalElementCode == appraisalElementCode).ToList());
        }

        public AppraisalElementLevelModel GetAppraisalElementLevel(int appraisalElementCode, byte levelCode)
        {
            // At most one row is taken; with no match the mapper is given null.
            return Mapper.Map<AppraisalElementLevel, AppraisalElementLevelModel>(_appraisalElementLevelRepository.GetAll().Where(p => p.AppraisalElementCode == appraisalElementCode && p.LevelCode == levelCode).FirstOrDefault());
        }

        public IList<string> GetAppraisalElementPositions(int? appraisalElementCode)
        {
            // Returns only position codes, not full link models.
            return _appraisalElementPositionRepository.GetAll().Where(p => p.AppraisalElementCode == appraisalElementCode).Select(p => p.PositionCode).ToList();
        }

        public IList<int> GetAppraisalElementEmployees(int? appraisalElementCode)
        {
            // Returns only employee codes, the same values GetAppraisalElement compares against
            // UserEmployees.
            return _appraisalElementEmployeeRepository.GetAll().Where(p => p.AppraisalElementCode == appraisalElementCode).Select(p => p.EmployeeCode).ToList();
        }
    }
}
