/*
 * Manages appraisal levels, each with a percentage range, a symbol, a colour and an employee
 * share. It reads them as full models, lookups or pages, saves and removes them, and checks
 * whether a set of levels covers 1 to 100 correctly. Reads go through the level repository, while
 * Save and Remove hand entities to the domain service and commit through the appraisal unit of
 * work. CheckOverlapAndPercentage returns 1 for a valid set and a distinct negative code for each
 * kind of failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Domain.Appraisal;
using Domain.Appraisal.Services;
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Appraisal;

namespace BLL.Appraisal.AppServices
{
    public class CurvelevelAppService : ICurvelevelAppService
    {
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly ICurvelevelDomainService _curvelevelService;
        private readonly DALTATOArchitectureBase.Domain.Repositories.IRepository<Appraisallevel> _curvelevelRepository;
        
        #region AppraisalElementGroup

        public CurvelevelAppService(IAppraisalUoW appraisalUoW, ICurvelevelDomainService appraisalElementGroupService, DALTATOArchitectureBase.Domain.Repositories.IRepository<Appraisallevel> appraisalCategoryRepository)
        {
            _appraisalUoW = appraisalUoW;
            _curvelevelService = appraisalElementGroupService;
            _curvelevelRepository = appraisalCategoryRepository;
        }
        public AppraisallevelModel GetById(int id)
        {
            return Mapper.Map<Appraisallevel, AppraisallevelModel>(_curvelevelRepository.Single(p => p.AppraisallevelCode == id));
        }
        public List<AppraisallevelModel> GetAll(Languages languageId)
        {
           
            return Mapper.Map<List<Appraisallevel>, List<AppraisallevelModel>>(_curvelevelRepository.GetAll().ToList());
        }
        public List<LookupModel> GetCurvelevelLookup(Languages languageId)
        {
            // Lookup of every level: its code, plus Arabic_Name when languageId is Arabic and Name
            // otherwise.
            return _curvelevelRepository.GetAll().Select(p => new LookupModel()
            {
                LookupCode = p.AppraisallevelCode,
                LookupName = (int)languageId == (int)Languages.Arabic ? p.Arabic_Name : p.Name,
            }).ToList();
        }
        /// <summary>
        /// Levels with the given codes, sorted by MaxValuePercentage ascending. AppraisallevelId
        /// repeats the code, and HandleDifferenceRound comes from the first curve link of that
        /// level, whichever curve it belongs to.
        /// </summary>
        public List<AppraisallevelModel> GetAllByCodes(List<int> appraisallevelCodes)
        {
            return _curvelevelRepository.GetAll().Where(x => appraisallevelCodes.Contains(x.AppraisallevelCode)).Select(p => new AppraisallevelModel()
            {
                AppraisallevelCode = p.AppraisallevelCode,
                AppraisallevelId = p.AppraisallevelCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
                Symbol = p.Symbol,
                Color = p.Color,
                MaxValuePercentage = p.MaxValuePercentage,
                MinValuePercentage = p.MinValuePercentage,
                MaxEmployeePercentage = p.MaxEmployeePercentage,
                IncentivePercentageForSalary = p.IncentivePercentageForSalary,
                HandleDifferenceRound = p.Curvedlevels.FirstOrDefault(x => x.AppraisallevelCode == p.AppraisallevelCode).HandleDifferenceRound,
            }).OrderBy(x => x.MaxValuePercentage).ToList();
        }
        public PagingResult<AppraisallevelModel> GetAll(QuickSearchModel search, Languages languageId, PagingRequest pagingRequest)
        {
            var query = _curvelevelRepository.GetAll();
            // search must be non-null here, because its flag is read before any null check.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                query = _ApplayQuickSearch(search, query);

            // The paged projection leaves out the incentive and rounding fields that GetAllByCodes
            // fills.
            return query.Select(p => new AppraisallevelModel()
            {
                AppraisallevelCode = p.AppraisallevelCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
                Symbol = p.Symbol,
                Color = p.Color,
                MaxValuePercentage = p.MaxValuePercentage,
                MinValuePercentage = p.MinValuePercentage,
                MaxEmployeePercentage = p.MaxEmployeePercentage
            }).ToPagingResult(pagingRequest);
        }
        IQueryable<Appraisallevel> _ApplayQuickSearch(QuickSearchModel search, IQueryable<Appraisallevel> query)
        {
            //quick search   
            query = query.Where(p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                  || p.Name.Contains(search.SrchQuickSearch)
                                  || p.Symbol == search.SrchQuickSearch
                                  || p.MaxValuePercentage.ToString() == search.SrchQuickSearch
                                  || p.MinValuePercentage.ToString() == search.SrchQuickSearch
                                  || p.MaxEmployeePercentage.ToString() == search.SrchQuickSearch);
            return query;
        }

        public int Save(AppraisallevelModel model)
        {
            var entity = Mapper.Map<AppraisallevelModel, Appraisallevel>(model);
            // A null AppraisallevelCode marks a new level to add; any value edits that level.
            if (model.AppraisallevelCode != null)
                _curvelevelService.Edit(entity);
            else
                _curvelevelService.Add(entity);

            int result = _appraisalUoW.Commit();

            // An edit whose Commit returns 0 is still reported as 1, so callers treat it as a
            // successful save.
            if (model.AppraisallevelCode.HasValue && result == 0)
                result = 1;

            model.AppraisallevelCode = entity.AppraisallevelCode;
            return result;
        }
        public int Remove(int id)
        {
            _curvelevelService.Remove(id);
            return _appraisalUoW.Commit();
        }
        /// <summary>
        /// Returns -1 when some whole percentage from 1 to 100 is covered by no level, and -2 when
        /// two levels overlap. It returns -4 when the level widths do not add up to 100, and -3
        /// when MaxEmployeePercentage does not add up to 100. Otherwise it returns 1. The checks
        /// run in that order and the first failure wins; an empty list fails at i = 1 with -1.
        /// </summary>
        public int CheckOverlapAndPercentage(List<int> appraisallevelCodes)
        {
            List<Appraisallevel> appraisallevelList = _curvelevelRepository.GetAll().Where(x => appraisallevelCodes.Contains(x.AppraisallevelCode)).ToList();
            // For each integer i, the first level covering it inclusively sets check, and a later
            // level holding i strictly inside its bounds means an overlap. Shared boundaries pass:
            // with 0–50 and 50–100, i = 50 is matched by the first level and is not strictly
            // inside the second. With 0–60 and 50–100, i = 55 gives -2, and with 0–40 and 50–100,
            // i = 41 gives -1.
            for (int i = 1; i <= 100; i++)
            {
                bool check = false;
                foreach (var app in appraisallevelList)
                {
                    if (i >= app.MinValuePercentage && i <= app.MaxValuePercentage && check == false) check = true;
                    else if (i > app.MinValuePercentage && i < app.MaxValuePercentage && check == true) return -2;
                }
                if (!check) return -1;
            }
            // The widths must add up to exactly 100, which forces neighbouring levels to share
            // their boundaries. For example, 0–50 and 50–100 give 150 - 50 = 100, but 0–50 and
            // 51–100 give 99 and return -4.
            var maxPercentage = appraisallevelList.Sum(p => p.MaxValuePercentage);
            var minPercentage = appraisallevelList.Sum(p => p.MinValuePercentage);
            if (maxPercentage - minPercentage != 100)
                return -4;
            // The MaxEmployeePercentage values of all the levels must total exactly 100.
            if (appraisallevelList.Select(p => p.MaxEmployeePercentage).Sum() != 100)
            {
                return -3;
            }
            return 1;
        }
        #endregion    
    }
}
