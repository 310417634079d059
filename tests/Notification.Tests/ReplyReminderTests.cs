/*
 * Pins when two reminder rules are due by passing fixed clock values instead of the current time.
 * The transaction rule counts a reply period from the export date or the last reply and applies a
 * timer around its end. The employee rule counts days spent waiting. Both hold back a second
 * reminder on the same day.
 */
using System;
using BLL.AdminComm;
using Xunit;

namespace Notification.Tests
{
    /// <summary>
    /// Which correspondence is due for a reply reminder (the correspondence job of the service).
    /// </summary>
    public class ReplyReminderTests
    {
        /// <summary>
        /// Exported at 10:30 on 1 March. Every case counts its reply period from here unless it
        /// asks for the last reply date.
        /// </summary>
        private static readonly DateTime Exported = new DateTime(2024, 3, 1, 10, 30, 0);

        [Fact]
        public void ReminderFollowsTheTimerAroundTheEndOfTheReplyPeriod()
        {
            // A 5-day reply period from 1 March ends on 6 March.
            bool Due(int day, TransactionReminderTimers timer) => TransactionNotification.IsReminderDue(
                new DateTime(2024, 3, day, 9, 0, 0), Exported, null, null, timer, 5, ReminderDurationCalculations.FromTransactionExportDate);

            // Day 5 is before the 6 March end, day 6 is the end itself, and days 7 and 20 are
            // after it. Each timer turns true in its own window, and AfterTransactionExpiry stays
            // due well past the end.
            Assert.True(Due(5, TransactionReminderTimers.BeforeTransactionExpiry));
            Assert.False(Due(6, TransactionReminderTimers.BeforeTransactionExpiry));
            Assert.True(Due(6, TransactionReminderTimers.AtTransactionExpiry));
            Assert.False(Due(7, TransactionReminderTimers.AtTransactionExpiry));
            Assert.False(Due(6, TransactionReminderTimers.AfterTransactionExpiry));
            Assert.True(Due(7, TransactionReminderTimers.AfterTransactionExpiry));
            Assert.True(Due(20, TransactionReminderTimers.AfterTransactionExpiry));
        }

        [Fact]
        public void ReplyPeriodCountsFromTheLastReplyOnlyWhenSetSo()
        {
            var lastReply = new DateTime(2024, 3, 4);
            var today = new DateTime(2024, 3, 9);

            // Five days from the 4 March reply end on 9 March, which is today, so
            // AtTransactionExpiry is due. Counted from the 1 March export they ended on 6 March,
            // so it is not.
            Assert.True(TransactionNotification.IsReminderDue(today, Exported, lastReply, null,
                TransactionReminderTimers.AtTransactionExpiry, 5, ReminderDurationCalculations.FromLastReplyDate));
            Assert.False(TransactionNotification.IsReminderDue(today, Exported, lastReply, null,
                TransactionReminderTimers.AtTransactionExpiry, 5, ReminderDurationCalculations.FromTransactionExportDate));
        }

        [Fact]
        public void ReminderGoesOnceADay()
        {
            var today = new DateTime(2024, 3, 10, 16, 0, 0);

            // A reminder already sent at 08:00 today blocks one at 16:00. One sent yesterday does
            // not.
            Assert.False(TransactionNotification.IsReminderDue(today, Exported, null, today.Date.AddHours(8),
                TransactionReminderTimers.AfterTransactionExpiry, 5, ReminderDurationCalculations.FromTransactionExportDate));
            Assert.True(TransactionNotification.IsReminderDue(today, Exported, null, today.Date.AddDays(-1),
                TransactionReminderTimers.AfterTransactionExpiry, 5, ReminderDurationCalculations.FromTransactionExportDate));
        }

        [Fact]
        public void EmployeeTransactionIsRemindedOnceItHasWaitedTheSetDays()
        {
            var waitingSince = new DateTime(2024, 3, 1, 17, 0, 0);

            // Waiting since 17:00 on 1 March with 3 days set: not yet due at 08:00 on 3 March, due
            // at 08:00 on 4 March, and not due again at 18:00 that day once a reminder went out at
            // 08:00.
            Assert.False(EmpTransactionNotification.IsReminderDue(new DateTime(2024, 3, 3, 8, 0, 0), waitingSince, null, 3));
            Assert.True(EmpTransactionNotification.IsReminderDue(new DateTime(2024, 3, 4, 8, 0, 0), waitingSince, null, 3));
            Assert.False(EmpTransactionNotification.IsReminderDue(new DateTime(2024, 3, 4, 18, 0, 0), waitingSince, new DateTime(2024, 3, 4, 8, 0, 0), 3));
        }
    }
}
