/*
 * Checks the appraisal setup models' own validation rules through ModelValidation.Validate,
 * asserting each error's member names and resource message. The attendance rule is a sum: the
 * point shares must total 100.
 */
using Models.Appraisal;
using Models.Appraisal.Resources;
using Xunit;

namespace Models.Tests
{
    public class AppraisalSetupValidationTests
    {
        /// <summary>
        /// Four shares are fixed at 10, so vacation and late must together make 60 for a total of
        /// 100.
        /// </summary>
        private static AttendancePointSetupModel Setup(double vacation, double late)
        {
            return new AttendancePointSetupModel
            {
                Name = "Attendance",
                Arabic_Name = "Attendance",
                PointVacationPercentage = vacation,
                PointLatePercentage = late,
                PointShortPercentage = 10,
                PointTimePermissionPercentage = 10,
                PointMissingFingerprintPercentage = 10,
                PointPenaltyPercentage = 10
            };
        }

        [Fact]
        public void Attendance_point_shares_must_add_up_to_one_hundred()
        {
            // 40 + 20 + 4 × 10 = 100, so there is no error.
            Assert.Empty(ModelValidation.Validate(Setup(40, 20)));

            // 40 + 19.5 + 40 = 99.5, which gives one error, reported on PointVacationPercentage
            // alone.
            var error = Assert.Single(ModelValidation.Validate(Setup(40, 19.5)));
            Assert.Equal(new[] { "PointVacationPercentage" }, error.MemberNames);
            Assert.Equal(AttendancePointSetupRes.MsgInvalidTotalPercentageForPoints, error.ErrorMessage);
        }

        [Fact]
        public void A_calculated_category_needs_a_calculation_method()
        {
            var category = new AppraisalCategoryModel
            {
                Name = "Goals",
                Arabic_Name = "Goals",
                AppraisalGrade = 5,
                MinPerformanceIndicatorElements = 50,
                MinCompetencyElements = 50,
                IsCalculated = true
            };

            // IsCalculated without a CalculationMethodCode gives exactly one error, on that field.
            var error = Assert.Single(ModelValidation.Validate(category));
            Assert.Equal(new[] { "CalculationMethodCode" }, error.MemberNames);
            Assert.Equal(AppraisalCategoryRes.CalculationMethodRequired, error.ErrorMessage);

            // Setting a method code, here 2, clears the error.
            category.CalculationMethodCode = 2;
            Assert.Empty(ModelValidation.Validate(category));
        }

        [Fact]
        public void An_evaluation_type_may_have_an_open_ended_level_range()
        {
            // A FromLevelCode of 3 with no ToLevelCode set still validates.
            var type = new EvaluationTypeModel { Name = "Yearly", Arabic_Name = "Yearly", EvaluationYear = 2026, RepeatedEachMonth = 12, FromLevelCode = 3 };

            Assert.Empty(ModelValidation.Validate(type));
        }
    }
}
