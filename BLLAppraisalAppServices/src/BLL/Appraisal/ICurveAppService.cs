/*
 * Declares the calls for curves: paged and unpaged reads, a read by id, a save and a remove that
 * return int, the levels of one curve, and a bool check on a level code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALTATOArchitectureBase.Paging;
using Models.Appraisal;
using Models.Base;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on CurveAppService.
    /// </summary>
    public interface ICurveAppService
    {
        PagingResult<CurveModel> GetAll(QuickSearchModel search, Languages languageId, PagingRequest pagingRequest);
        IList<CurveModel> GetAllCurve();
        CurveModel GetById(int id);
        int Remove(int id);
        int Save(CurveModel model);
        IList<CurvedlevelModel> GetCurvedlevels(int curveCode);
        /// <summary>
        /// Takes no curve code, only the level code, so the answer cannot depend on a curve chosen
        /// by the caller.
        /// </summary>
        bool levelExistInCurve(int levelCode);
    }
}
