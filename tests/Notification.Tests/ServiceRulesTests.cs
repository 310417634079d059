/*
 * Tests the notification service's date and level rules as static functions fed fixed times and
 * values. The private time-zone lookup of NotificationThreads is reached by reflection because it
 * is non-public.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using NotificationService;
using NotificationService.Appraisal.BLL;
using NotificationService.Appraisal.Models;
using Xunit;

namespace Notification.Tests
{
    /// <summary>
    /// The notification service's own rules: the client's time zone from CountryCode, and which
    /// evaluation periods, evaluation notices and orientation reminders are due.
    /// </summary>
    public class ServiceRulesTests
    {
        [Fact]
        public void ClientTimeZoneComesFromTheCountryCode()
        {
            // The tests' configuration (App.config) sets CountryCode to AE, whose zone is UTC+4 all year.
            var zone = (TimeZoneInfo)typeof(NotificationThreads).GetMethod("GetClientTimeZoneInfo", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(new NotificationThreads(), null);

            // Both January and July are checked, so a zone with daylight saving would fail one of
            // them.
            Assert.Equal(TimeSpan.FromHours(4), zone.GetUtcOffset(new DateTime(2024, 1, 15, 12, 0, 0, DateTimeKind.Utc)));
            Assert.Equal(TimeSpan.FromHours(4), zone.GetUtcOffset(new DateTime(2024, 7, 15, 12, 0, 0, DateTimeKind.Utc)));
        }

        [Fact]
        public void EvaluationPeriodStartsOnItsFirstDayWhileNotStarted()
        {
            var from = new DateTime(2024, 4, 1);
            var to = new DateTime(2024, 6, 30);

            // The first argument is the started flag the test name speaks of. With 0, 23:00 the
            // day before is too early, 00:05 on 1 April is due, and 1 July is past the 30 June
            // end. With 1, 2 April is not due.
            Assert.False(EvaluationRepositry.IsPeriodDueToStart(0, from, to, new DateTime(2024, 3, 31, 23, 0, 0)));
            Assert.True(EvaluationRepositry.IsPeriodDueToStart(0, from, to, new DateTime(2024, 4, 1, 0, 5, 0)));
            Assert.False(EvaluationRepositry.IsPeriodDueToStart(1, from, to, new DateTime(2024, 4, 2)));
            Assert.False(EvaluationRepositry.IsPeriodDueToStart(0, from, to, new DateTime(2024, 7, 1)));
        }

        [Fact]
        public void EmployeesInEvaluationAreNoticedOnTheStartDayAndEveryRepetition()
        {
            var start = new DateTime(2024, 4, 10);

            // Start on 10 April, repeating every 7 days. The check is due on the start day at any
            // hour and on 24 April, two repeats on. It is not due the day before or on 16 April. A
            // null repeat or a null start gives false.
            Assert.False(EvaluationRepositry.IsNotificationDay(start, 7, new DateTime(2024, 4, 9)));
            Assert.True(EvaluationRepositry.IsNotificationDay(start, 7, new DateTime(2024, 4, 10, 15, 0, 0)));
            Assert.False(EvaluationRepositry.IsNotificationDay(start, 7, new DateTime(2024, 4, 16)));
            Assert.True(EvaluationRepositry.IsNotificationDay(start, 7, new DateTime(2024, 4, 24)));
            Assert.False(EvaluationRepositry.IsNotificationDay(start, null, new DateTime(2024, 4, 17)));
            Assert.False(EvaluationRepositry.IsNotificationDay(null, 7, new DateTime(2024, 4, 10)));
        }

        [Fact]
        public void IncentiveFollowsTheCurveLevelOfTheResult()
        {
            var levels = new List<AppraisalLevelRow>
            {
                new AppraisalLevelRow { AppraisallevelCode = 1, MinValuePercentage = 0, MaxValuePercentage = 60, IncentivePercentageForSalary = 0 },
                new AppraisalLevelRow { AppraisallevelCode = 2, MinValuePercentage = 60, MaxValuePercentage = 90, IncentivePercentageForSalary = 50 },
                new AppraisalLevelRow { AppraisallevelCode = 3, MinValuePercentage = 90, MaxValuePercentage = 100, IncentivePercentageForSalary = 100 }
            };

            // Levels share their bounds, and 60 lands in level 2, not level 1, so a shared bound
            // goes to the level that starts there. 100 still matches level 3 at the top, and a
            // null result finds no level.
            Assert.Equal(2, EvaluationRepositry.FindLevel(levels, 60).AppraisallevelCode);
            Assert.Equal(3, EvaluationRepositry.FindLevel(levels, 100).AppraisallevelCode);
            Assert.Null(EvaluationRepositry.FindLevel(levels, null));
            // Half a year's work on a salary of 10,000 at 50% gives 2,500.
            Assert.Equal(0.5f, EvaluationRepositry.WorkedShareOfYear(new DateTime(2024, 1, 1), new DateTime(2024, 6, 28)));
            Assert.Equal(2500, EvaluationRepositry.IncentiveValue(10000, 0.5, 50));
        }

        [Fact]
        public void OrientationIsRemindedDailyUntilClosed()
        {
            var shownFrom = new DateTime(2024, 1, 1);
            var today = new DateTime(2024, 2, 5, 10, 0, 0);

            // Orientation dated 20 January, shown from 1 January, not closed. It is due when the
            // last reminder was at 10:00 yesterday, and not when one went out at 09:00 today. A
            // close date of 1 February stops it, and a 20 December date, before the shown-from
            // day, never reminds.
            Assert.True(CommonNotificationRepository.IsOrientationReminderDue(new DateTime(2024, 1, 20), shownFrom, null, new DateTime(2024, 2, 4, 10, 0, 0), today));
            Assert.False(CommonNotificationRepository.IsOrientationReminderDue(new DateTime(2024, 1, 20), shownFrom, null, new DateTime(2024, 2, 5, 9, 0, 0), today));
            Assert.False(CommonNotificationRepository.IsOrientationReminderDue(new DateTime(2024, 1, 20), shownFrom, new DateTime(2024, 2, 1), null, today));
            Assert.False(CommonNotificationRepository.IsOrientationReminderDue(new DateTime(2023, 12, 20), shownFrom, null, null, today));
        }
    }
}
