/*
 * Serves curves to callers: paged and quick-searched lists, lookups by code, saving, deleting, and
 * the level links of a curve. Reads go straight through the curve and curve-level repositories and
 * are mapped to models with AutoMapper. Save and Remove pass entities to the curve domain service
 * and then commit through the appraisal unit of work, returning the commit result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Domain.Appraisal;
using Domain.Appraisal.Services;
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Paging;
using Models.Appraisal;
using Models.Base;

namespace BLL.Appraisal.AppServices
{
    public class CurveAppService : ICurveAppService
    {
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly ICurveDomainService _curveDomainService;
        private readonly DALTATOArchitectureBase.Domain.Repositories.IRepository<Curve> _curveRepository;
        private readonly DALTATOArchitectureBase.Domain.Repositories.IRepository<Curvedlevel> _curvelevelRepository;


        #region Curve
        public CurveAppService(IAppraisalUoW appraisalUoW, ICurveDomainService curveDomainService,
            DALTATOArchitectureBase.Domain.Repositories.IRepository<Curve> curveRepository, DALTATOArchitectureBase.Domain.Repositories.IRepository<Curvedlevel> curvelevelRepository)
        {
            _appraisalUoW = appraisalUoW;
            _curveDomainService = curveDomainService;
            _curveRepository = curveRepository;
            _curvelevelRepository = curvelevelRepository;
        }
        public PagingResult<CurveModel> GetAll(QuickSearchModel search, Languages languageId, PagingRequest pagingRequest)
        {            
            var query = _curveRepository.GetAll();
            // The quick-search filter applies only when search is non-null, its flag is set and
            // its text is non-empty; otherwise every curve is paged.
            if (search != null && search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                query = _ApplayQuickSearch(search, query);

            return Mapper.Map<PagingResult<Curve>, PagingResult<CurveModel>>(query.ToPagingResult(pagingRequest));
        }
        /// <summary>
        /// Keeps curves whose Arabic_Name or Name contains the text, or whose
        /// EmployeeDepartmentCount written as text equals it exactly. For example, "12" matches a
        /// count of 12 but not 120.
        /// </summary>
        IQueryable<Curve> _ApplayQuickSearch(QuickSearchModel search, IQueryable<Curve> query)
        {
            //quick search   
            query = query.Where(p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                  || p.Name.Contains(search.SrchQuickSearch)
                                  || p.EmployeeDepartmentCount.ToString() == search.SrchQuickSearch);
                                  
            return query;
        }

        public IList<CurveModel> GetAllCurve()
        {
            return Mapper.Map<List<Curve>, List<CurveModel>>(_curveRepository.GetAll().ToList());
        }
        public CurveModel GetById(int id)
        {
            return Mapper.Map<Curve, CurveModel>(_curveRepository.GetById(id));
        }
        public IList<CurveModel> GetCurveByCodes(Languages languageId, List<int> CurveCodes)
        {
            return Mapper.Map<List<Curve>, List<CurveModel>>(_curveRepository.GetAll().
                       Where(x => CurveCodes.Contains(x.CurveCode)).ToList());
        }
        public int Remove(int id)
        {
            _curveDomainService.Remove(id);
            return _appraisalUoW.Commit();
        }
        public int Save(CurveModel model)
        {
            var entity = Mapper.Map<CurveModel, Curve>(model);
            // A null CurveCode marks a new curve to add; any value edits the curve with that code.
            if (model.CurveCode != null)
                _curveDomainService.Edit(entity);
            else
                _curveDomainService.Add(entity);

            var result = _appraisalUoW.Commit();
            // Copied after Commit so the caller's model carries the entity's code as it stands
            // after the commit, including a code set for a newly added curve.
            model.CurveCode = entity.CurveCode;
            return result;
        }
        #endregion


        public IList<CurvedlevelModel> GetCurvedlevels(int curveCode)
        {
            return Mapper.Map<List<Curvedlevel>, List<CurvedlevelModel>>(_curvelevelRepository.GetAll().Where(p => p.CurveCode == curveCode).ToList());
        }


        /// <summary>
        /// True when any curve at all links this level, not only a particular one.
        /// </summary>
        public bool levelExistInCurve(int levelCode)
        {
            return _curvelevelRepository.Any(p => p.AppraisallevelCode == levelCode);
        }
    }
}
