/*
 * Feeds EmployeeRepository.EmployeeAttendanceInfo a week of attendance rows plus the vacation and
 * permission type lists. It checks both the status the method writes onto each row and the month
 * figures it returns. Vacation and permission days are grouped by code and named from the matching
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Personal;
using Models.Attendance;
using Models.Base;
using Xunit;

namespace ERPWeb.Tests
{
    /// <summary>
    /// The month's attendance of the home page's profile: how each day counts and the figures
    /// shown for the month.
    /// </summary>
    public class ProfileAttendanceTests
    {
        /// <summary>
        /// Builds one day of the same month. With the defaults a day has no time in, no lateness,
        /// no vacation or permission, and is a working day.
        /// </summary>
        private static EmployeeAttendanceModel Day(int day, string timeIn = null, int late = 0, byte vacation = 0,
            byte permission = 0, bool dayOff = false, bool holiday = false)
        {
            return new EmployeeAttendanceModel
            {
                MyDate = new DateTime(2026, 3, day),
                AcTimeIn = timeIn,
                ComeLateMinutes = late,
                OutEarlyMinutes = 0,
                VacationCode = vacation,
                TimePermissionCode = permission,
                DayOff = dayOff,
                Holiday = holiday
            };
        }

        [Fact]
        public void TheMonthCountsPresentLateAbsentVacationAndPermissionDays()
        {
            // Day 2 is 20 minutes late under permission 3, and day 3 has nothing and counts as
            // absent. Day 7 has a time in but is a holiday, and the holiday status wins.
            var days = new List<EmployeeAttendanceModel>
            {
                Day(1, "08:00"),
                Day(2, "08:20", late: 20, permission: 3),
                Day(3),
                Day(4, vacation: 1),
                Day(5, vacation: 1),
                Day(6, dayOff: true),
                Day(7, "08:00", holiday: true)
            };
            var vacationTypes = new List<Models.WorkFlow.VacationTypeModel> { new Models.WorkFlow.VacationTypeModel { VacationCode = 1, Name = "Annual", Arabic_Name = "سنوية" } };
            var permissionTypes = new List<Models.WorkFlow.TimePermissionsTypeModel> { new Models.WorkFlow.TimePermissionsTypeModel { TimePermissionCode = 3, Name = "Personal", Arabic_Name = "شخصي" } };

            // Only the lists passed in are used here, so the repository gets an empty connection
            // string.
            var profile = new EmployeeRepository(string.Empty, Languages.English).EmployeeAttendanceInfo(days, vacationTypes, permissionTypes);

            Assert.Equal<AttendanceDayStatus>(new[] { AttendanceDayStatus.Present, AttendanceDayStatus.Late, AttendanceDayStatus.Absent, AttendanceDayStatus.Vacation,
                                 AttendanceDayStatus.Vacation, AttendanceDayStatus.DayOff, AttendanceDayStatus.Holiday }, days.Select(p => p.Status).ToArray());
            // PresentDays is 2 although only one row has Present status, so another status also
            // counts toward it.
            Assert.Equal(2, profile.PresentDays);
            Assert.Equal(1, profile.LateDays);
            Assert.Equal(1, profile.AbsentDays);
            Assert.Equal(20, profile.LateMinutes);
            // Days 4 and 5 share vacation code 1 and collapse into one Annual entry with a count
            // of 2. The late day's permission 3 gives one Personal entry.
            var vacation = Assert.Single(profile.Vacations);
            Assert.Equal("Annual", vacation.Name);
            Assert.Equal(2, vacation.Count);
            var permission = Assert.Single(profile.Permissions);
            Assert.Equal("Personal", permission.Name);
            Assert.Equal(1, permission.Count);
        }
    }
}
