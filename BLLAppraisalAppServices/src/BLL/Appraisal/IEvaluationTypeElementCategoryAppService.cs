/*
 * Declares the calls for the element categories of an evaluation type: read by id, a paged search,
 * an existence check, save, remove, detail reads, and two reads of SecurityUserModel users for a
 * type and period that take a connection string from the caller.
 */
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using Models.Appraisal;
using Models.Base;
using Models.Common;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on EvaluationTypeElementCategoryAppService.
    /// </summary>
    public interface IEvaluationTypeElementCategoryAppService
    {
        EvaluationTypeElementCategoryModel GetById(int id);
        /// <summary>
        /// The language comes first here, before the search and the paging request, unlike the
        /// QuickSearchModel searches of the other appraisal services.
        /// </summary>
        PagingResult<EvaluationTypeElementCategoryModel> GetAll(Languages languageId, EvaluationTypeEmployeeSearch search, PagingRequest pagingRequest);
        bool CheckEvaluationTypeExistWithPeriod(EvaluationTypeElementCategoryModel model);
        int Save(EvaluationTypeElementCategoryModel model);
        int Remove(int id);
        List<EvaluationTypeElementCategoryDetailModel> GetElementCategoryDetail(EvaluationTypeEmployeeSearch search);
        /// <summary>
        /// Both the evaluation type and the element category code are nullable, so callers may pass
        /// null for either.
        /// </summary>
        List<EvaluationTypeElementCategoryDetailModel> GetEvaluationTypeElementCategoryDetail(Languages languageId, int? evaluationType, int? evaluationTypeElementCategoryCode);
        List<SecurityUserModel> GetNotifiedUsers(string connection, int evaluationTypeCode, int evaluationPeriodCode);
        List<SecurityUserModel> GetManger(string connection, int evaluationTypeCode, int evaluationPeriodCode);
    }
}
