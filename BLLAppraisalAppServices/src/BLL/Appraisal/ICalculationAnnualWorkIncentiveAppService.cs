/*
 * Declares the annual work incentive calculation calls in the same shape as the annual increase
 * service: evaluation type, period and curve keys in that order, two bool checks, a list save with
 * an isEdit flag, and reads of calculated and saved rows.
 */
using Models.Appraisal;
using Models.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on CalculationAnnualWorkIncentiveAppService.
    /// </summary>
    public interface ICalculationAnnualWorkIncentiveAppService
    {
        /// <summary>
        /// Has the same name and parameters as GetCalcAnnualWorkByEvaluationType in the annual
        /// increase service, but returns CalculationAnnualWorkIncentiveModel rows.
        /// </summary>
        List<CalculationAnnualWorkIncentiveModel> GetCalcAnnualWorkByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode, int curveCode);
        int Save(List<CalculationAnnualWorkIncentiveModel>calculationAnnualWorkIncentiveList, bool isEdit);
        bool CheckIfCalForEvaluationTypeIsSaved(int evaluationTypeCode, int evaluationPeriodCode, int curveCode);
        bool CheckIfAddRequestBefor(int evaluationTypeCode, int evaluationPeriodCode, int curveCode);
        /// <summary>
        /// configValue stands last, in the place where the annual increase read takes
        /// evaluationOfolddegree; the connection string also comes from the caller.
        /// </summary>
        List<CalculationAnnualWorkIncentiveModel> GetCalculationAnnualWorkIncentive(string connection, Languages languageId, int evaluationTypeCode, int evaluationPeriodCode, int curveCode, int configValue);
        List<CalculationAnnualWorkIncentiveModel> GetSavedCalculationAnnualWorkIncentive(Languages languageId, int evaluationTypeCode, int evaluationPeriodCode, int curveCode);
    }
}
