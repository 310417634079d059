/*
 * One day of attendance for an employee: clock-in and clock-out strings for two spans, late and
 * early minutes, names and permission data. The only logic is WorkingHour, which adds the two
 * spans together and returns the total as "hh:mm".
 */
using System;

namespace Models.Appraisal
{
    public class TimeAttendanceModel
    {
        public DateTime Date { get; set; }
        public string AcTimeIn { get; set; }
        public string AcTimeOut { get; set; }
        public string TimeIn2 { get; set; }
        public string TimeOut2 { get; set; }

        /// <summary>
        /// These minute counts are nullable, so "no value" stays separate from zero.
        /// </summary>
        public int? ComeLateMinutes { get; set; }
        public int? OutEarlyMinutes { get; set; }

        public int? LeaveEarlyMinutes { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string DateHijri { get; set; }

        /// <summary>
        /// Each time string is read as hours and minutes from the first two colon-separated parts,
        /// and any seconds part is ignored. For example, 08:00–12:30 plus 13:00–16:00 gives 04:30 +
        /// 03:00 = 07:30:00, which is returned as "07:30".
        /// </summary>
        public string WorkingHour
        {
            get
            {
                var AcTimeInSpan = new TimeSpan();
                var AcTimeOutSpan = new TimeSpan();
                if (!string.IsNullOrEmpty(AcTimeIn))
                {
                    AcTimeInSpan = new TimeSpan(Convert.ToInt32(AcTimeIn.Split(':')[0]), Convert.ToInt32(AcTimeIn.Split(':')[1]), 0);
                }
                if (!string.IsNullOrEmpty(AcTimeOut))
                {
                    AcTimeOutSpan = new TimeSpan(Convert.ToInt32(AcTimeOut.Split(':')[0]), Convert.ToInt32(AcTimeOut.Split(':')[1]), 0);
                }
                var firstDifference = AcTimeOutSpan - AcTimeInSpan;
                // The difference is reset to zero when either end is missing. Otherwise a lone
                // clock-in of "08:00" would yield 0 − 8h = −8h and reduce the total.
                if (string.IsNullOrEmpty(AcTimeIn) || string.IsNullOrEmpty(AcTimeOut))
                {
                    firstDifference = new TimeSpan();
                }


                var AcTimeInSpan2 = new TimeSpan();
                var AcTimeOutSpan2 = new TimeSpan();
                if (!string.IsNullOrEmpty(TimeIn2))
                {
                    AcTimeInSpan2 = new TimeSpan(Convert.ToInt32(TimeIn2.Split(':')[0]), Convert.ToInt32(TimeIn2.Split(':')[1]), 0);
                }
                if (!string.IsNullOrEmpty(TimeOut2))
                {
                    AcTimeOutSpan2 = new TimeSpan(Convert.ToInt32(TimeOut2.Split(':')[0]), Convert.ToInt32(TimeOut2.Split(':')[1]), 0);
                }
                var secondDifference = AcTimeOutSpan2 - AcTimeInSpan2;
                if (string.IsNullOrEmpty(TimeIn2) || string.IsNullOrEmpty(TimeOut2))
                {
                    secondDifference = new TimeSpan();
                }


                // The second span follows the same rules as the first, so a missing TimeIn2 or
                // TimeOut2 adds nothing.
                var finalDiffrence = firstDifference + secondDifference;
                var resultString = finalDiffrence.ToString();
                // A negative total, such as clock-out earlier than clock-in, makes
                // TimeSpan.ToString start with "-", so an empty string is returned instead of a
                // time.
                if (!resultString.Contains("-"))
                {
                    return resultString.Substring(0, 5);
                }
                return string.Empty;

            }
        }


        public string PermNameAr { get; set; }
        public string WorkMinutes { get; set; }
        public string PermNameEn { get; set; }
        /// <summary>
        /// TotalMinutes is nullable, while WorkMinutes is held as a string.
        /// </summary>
        public int? TotalMinutes { get; set; }

        public int EmployeeCode { get; set; }

        public double? ShortMinutes { get; set; }

        public int VacationCode { get; set; }

        public int Year { get; set; }
        public int Month { get; set; }


        public int TimePermissionCode { get; set; }

        public int PenaltyCode { get; set; }

    }
}
