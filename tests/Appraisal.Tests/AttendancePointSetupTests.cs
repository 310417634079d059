/*
 * Exercises the duplicate checks of the attendance point setup app service. CheckDuplicateTyps
 * returns 0 when every vacation type and every penalty code appears once, and 1 with an
 * AttendancePointSetupRes message naming the repeated list. CheckDuplicateMinuts returns 1 when
 * two late-minute bands share a minute. The repositories start empty, so the answers come from the
 * models passed in.
 */
using System.Collections.Generic;
using BLL.Appraisal.AppServices;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Kernel.Tests;
using Models.Appraisal;
using Models.Appraisal.Resources;
using Xunit;

namespace Appraisal.Tests
{
    public class AttendancePointSetupTests
    {
        /// <summary>
        /// The same repository instances go to the domain service and to the app service, so both
        /// work on the same rows.
        /// </summary>
        private static AttendancePointSetupAppService Service()
        {
            var setups = new InMemoryRepository<AttendancePointSetup>(s => s.AttendancePointSetupCode);
            var vacations = new InMemoryRepository<AttendancePointVacation>(v => v.AttendancePointVacationCode);
            var permissions = new InMemoryRepository<AttendancePointTimePermission>(p => p.AttendancePointTimePermissionCode);
            var penalties = new InMemoryRepository<AttendancePointPenalty>(p => p.AttendancePointPenaltyCode);
            var fingerprints = new InMemoryRepository<AttendancePointMissingFingerprint>(f => f.AttendancePointMissingFingerprintCode);
            var shortAndLate = new InMemoryRepository<AttendancePointShortAndLate>(s => s.AttendancePointShortAndLateCode);
            return new AttendancePointSetupAppService(new CountingUoW(),
                new AttendancePointSetupDomainService(setups, vacations, permissions, penalties, fingerprints, shortAndLate),
                setups, vacations, permissions, penalties, fingerprints, shortAndLate,
                new InMemoryRepository<EvaluationTypeCategory>(c => c.EvaluationTypeCategoryCode));
        }

        /// <summary>
        /// Adds one row worth 1 point for each vacation type and each penalty code, and leaves the
        /// time permissions list empty. AttendancePointLateList is not set here.
        /// </summary>
        private static AttendancePointSetupModel Setup(int[] vacationTypes, int[] penaltyCodes)
        {
            var model = new AttendancePointSetupModel
            {
                AttendancePointVacations = new List<AttendancePointVacationModel>(),
                AttendancePointTimePermissions = new List<AttendancePointTimePermissionModel>(),
                AttendancePointPenalties = new List<AttendancePointPenaltyModel>()
            };
            foreach (var vacationType in vacationTypes)
                model.AttendancePointVacations.Add(new AttendancePointVacationModel { VacationTypeId = vacationType, Points = 1 });
            foreach (var penaltyCode in penaltyCodes)
                model.AttendancePointPenalties.Add(new AttendancePointPenaltyModel { PenaltyCode = penaltyCode, Points = 1 });
            return model;
        }

        [Fact]
        public void A_setup_scores_each_vacation_type_and_penalty_once_and_late_minute_bands_may_not_touch()
        {
            var service = Service();
            string message = null;

            // The message is passed by ref and is set only by a refusal; types 1 and 2 and
            // penalties 5 and 6 are all distinct.
            Assert.Equal(0, service.CheckDuplicateTyps(Setup(new[] { 1, 2 }, new[] { 5, 6 }), ref message));
            // Vacation type 1 appears twice, so the vacation message is given.
            Assert.Equal(1, service.CheckDuplicateTyps(Setup(new[] { 1, 1 }, new[] { 5 }), ref message));
            Assert.Equal(AttendancePointSetupRes.VacationTypeValidate, message);
            // The single vacation row passes, so the repeated penalty 5 is what sets the penalty
            // message.
            Assert.Equal(1, service.CheckDuplicateTyps(Setup(new[] { 1 }, new[] { 5, 5 }), ref message));
            Assert.Equal(AttendancePointSetupRes.PenaltyTypeValidate, message);

            // 10–19 and 20–30 sit next to each other without sharing a minute, and are accepted.
            var late = new AttendancePointSetupModel
            {
                AttendancePointLateList = new List<AttendancePointShortAndLateModel>
                {
                    new AttendancePointShortAndLateModel { MinuteFrom = 10, MinuteTo = 19 },
                    new AttendancePointShortAndLateModel { MinuteFrom = 20, MinuteTo = 30 }
                }
            };
            Assert.Equal(0, service.CheckDuplicateMinuts(late, ref message));
            // Moving the first band's end to 20 makes minute 20 fall in both bands, so the bounds
            // count as inclusive.
            late.AttendancePointLateList[0].MinuteTo = 20;
            Assert.Equal(1, service.CheckDuplicateMinuts(late, ref message));
            Assert.Equal(AttendancePointSetupRes.MsgOverlappingMinutesAreNotAllowedOnLate, message);
        }
    }
}
