/*
 * Declares three attendance evaluation calls that use fully qualified Models.Appraisal and
 * Models.Base names; Int32 is the same type as int.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on CalculateAttendancePointAppService.
    /// </summary>
    public interface ICalculateAttendancePointAppService
    {
        /// <summary>
        /// Takes a connection string from the caller and one evaluation model, rather than the type
        /// and period codes that the two list reads take.
        /// </summary>
        int CalculateAttendancePoint(string connection, Models.Appraisal.TimeAttendanceEvaluationModel attendanceEvaluation);
        List<Models.Appraisal.TimeAttendanceEvaluationModel> GetAttendanceEvaluationDetails(Int32 evaluationTypeCode, Int32 evaluationPeriodCode, Models.Base.Languages languageId);
        List<Models.Appraisal.TimeAttendanceEvaluationModel> GetAttendanceEvaluation(Int32 evaluationTypeCode, Int32 evaluationPeriodCode);
    }
}
