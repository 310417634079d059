using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using Domain.Appraisal.DomainModels;

namespace BLL.Appraisal.AppServices
{
    /// <summary>
    /// How an employee's rating level on a curve is found, for the annual increase and the annual
    /// work incentive.
    /// </summary>
    internal static class CurveLevels
    {
        /// <summary>
        /// The level whose band holds the percentage: Min &lt;= percentage &lt; Max, as the curve
        /// screen places employees, with the top of the highest band counted in it (100 lands in
        /// the 80-100 band). Null when no band holds it or the percentage is not computed yet.
        /// </summary>
        public static Appraisallevel FindLevel(IList<Appraisallevel> levels, double? percentage)
        {
            if (percentage == null || levels.Count == 0)
                return null;
            var value = percentage.Value;
            var topValue = levels.Max(p => p.MaxValuePercentage);
            return levels.FirstOrDefault(p => value >= p.MinValuePercentage && value < p.MaxValuePercentage)
                ?? levels.FirstOrDefault(p => value == p.MaxValuePercentage && p.MaxValuePercentage == topValue);
        }

        /// <summary>
        /// The level each employee was given when the curve was fitted to this evaluation type and
        /// period (EmployeeEvaluationCurveDetails), by employee code.
        /// </summary>
        public static Dictionary<int, int> GetEmployeeCurveLevels(string connection, int evaluationTypeCode, int evaluationPeriodCode, int curveCode)
        {
            using (IDbConnection cnn = new SqlConnection(connection))
            {
                const string query = "SELECT d.EmployeeCode, d.AppraisallevelCode FROM [Appraisal].[EmployeeEvaluationCurveDetails] d " +
                                     "INNER JOIN [Appraisal].[EmployeeEvaluationCurve] c ON c.EmployeeEvaluationCurveCode = d.EmployeeEvaluationCurveCode " +
                                     "WHERE c.EvaluationTypeCode = @evaluationTypeCode AND c.EvaluationPeriodCode = @evaluationPeriodCode AND c.CurveCode = @curveCode";
                return cnn.Query<EmployeeEvaluationCurveDetails>(query, new { evaluationTypeCode, evaluationPeriodCode, curveCode })
                    .GroupBy(p => p.EmployeeCode)
                    .ToDictionary(p => p.Key, p => p.First().AppraisallevelCode);
            }
        }
    }
}
