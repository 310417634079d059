/*
 * Declares the annual increase calculation calls, all keyed on three ints in the order evaluation
 * type, evaluation period, curve: a calculation read that also takes a connection string and one
 * more int, a read of saved rows in a language, two bool checks, and a list save.
 */
using Models.Appraisal;
using Models.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on CalculatingAnnualIncreaseAppService.
    /// </summary>
    public interface ICalculatingAnnualIncreaseAppService
    {
        /// <summary>
        /// isEdit sits beside the whole list, so one call carries a single flag for every row in
        /// it.
        /// </summary>
        int Save(List<CalculatingAnnualIncreaseModel> calculatingAnnualIncreaseList, bool isEdit);
        bool CheckIfAddRequestBefor(int evaluationTypeCode, int evaluationPeriodCode, int curveCode);
        List<CalculatingAnnualIncreaseModel> GetCalcAnnualWorkByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode, int curveCode);
        bool CheckIfCalForEvaluationTypeIsSaved(int evaluationTypeCode, int evaluationPeriodCode, int curveCode);
        /// <summary>
        /// The three keys and evaluationOfolddegree are all plain ints, so arguments passed in the
        /// wrong order still compile; keep the type, period, curve order used throughout this
        /// interface.
        /// </summary>
        List<CalculatingAnnualIncreaseModel> GetCalculatingAnnualIncrease(string connection, Languages languageId, int evaluationTypeCode, int evaluationPeriodCode, int curveCode, int evaluationOfolddegree);
        List<CalculatingAnnualIncreaseModel> GetSaveCalculatingAnnualIncrease(Languages languageId, int evaluationTypeCode, int evaluationPeriodCode, int curveCode);
    }
}
