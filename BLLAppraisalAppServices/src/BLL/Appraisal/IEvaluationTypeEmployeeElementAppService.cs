/*
 * Declares the calls for the employee elements of an evaluation type, most of them taking an
 * EvaluationTypeEmployeeSearch: element rows, their detail and final detail, the categories for a
 * manager, an existence check, an opinion check by type and period, two saves and a remove, plus a
 * read of a notification stage by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Models.Appraisal;
using Models.Base;
using Models.Common;
using DALTATOArchitectureBase.Paging;
using Employee = Domain.Appraisal.DomainModels.Employee;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on EvaluationTypeEmployeeElementAppService.
    /// </summary>
    public interface IEvaluationTypeEmployeeElementAppService
    {
        /// <summary>
        /// Returns a NotifEvaluationStageModel, a different model from the
        /// EvaluationTypeEmployeeElementModel that GetById returns.
        /// </summary>
        NotifEvaluationStageModel GetNotifEvaluationStageById(int id);
        EvaluationTypeEmployeeElementModel GetById(int id);
        PagingResult<EvaluationTypeEmployeeElementModel> GetAll(Languages languageId, EvaluationTypeEmployeeSearch search, PagingRequest pagingRequest);
        /// <summary>
        /// Has the same name as the check in the element category service, but takes this service's
        /// own model.
        /// </summary>
        bool CheckEvaluationTypeExistWithPeriod(EvaluationTypeEmployeeElementModel model);
        bool CheckEmpCanAddOpinionEvaluationElement(int evaluationTypeCode, int evaluationPeriodCode);
        int Save(EvaluationTypeEmployeeElementModel model);
        int Remove(int id);
        List<int> GetEmployeeElementDetailLst(EvaluationTypeEmployeeSearch search);
        List<EvaluationTypeEmployeeElementDetailModel> GetEvaluationTypeEmployeeElementDetail(Languages languageId, EvaluationTypeEmployeeSearch search);
        List<EvaluationTypeEmployeeElementDetailModel> GetEvaluationTypeEmployeeElementFinalDetailLst(Languages languageId, EvaluationTypeEmployeeSearch search);
        List<int> GetEvaluationCategoryForManager(int evaluationTypeCode);
        List<int> GetEvaluationTypeElementCategoryDetailElements(EvaluationTypeEmployeeSearch search);
        /// <summary>
        /// A save separate from Save that takes the same model type.
        /// </summary>
        int SaveElementFinalDetail(EvaluationTypeEmployeeElementModel model);
        /// <summary>
        /// Returns EvaluationTypeEmployeeElementDetailModel rows, while
        /// GetElementFinalDetailForEmployee and GetEmployeeEvaluationEvaluateFinal return
        /// EvaluationTypeEmployeeElementFinalDetailModel rows.
        /// </summary>
        List<EvaluationTypeEmployeeElementDetailModel> GetEvaluationTypeEmployeeElementFinalDetail(Languages languageId, EvaluationTypeEmployeeSearch search);
        List<int> GetElementFinalLst(EvaluationTypeEmployeeSearch search);
        List<EvaluationTypeEmployeeElementFinalDetailModel> GetElementFinalDetailForEmployee(EvaluationTypeEmployeeSearch search);
        EvaluationTypeEmployeeElementModel GetEvaluationTypeEmployeeElement(EvaluationTypeEmployeeSearch search);
        List<EvaluationTypeEmployeeElementFinalDetailModel> GetEmployeeEvaluationEvaluateFinal(Languages languageId, EvaluationTypeEmployeeSearch search);
    }
}
