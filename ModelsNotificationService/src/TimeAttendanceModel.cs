using System;

namespace Models.NotificationService
{
    /// <summary>
    /// One day of an employee's attendance as the attendance notifications read it: the shift end
    /// (missing sign-out) and the actual sign-in and sign-out times ("HH:mm" text) on that day.
    /// </summary>
    public class TimeAttendanceModel
    {
        public int EmployeeCode { get; set; }
        public DateTime Date { get; set; }
        public string ShiftTimeTo { get; set; }
        public string AcTimeIn { get; set; }
        public string AcTimeOut { get; set; }

        /// <summary>
        /// The day's shift end, from which a missing sign-out counts.
        /// </summary>
        public DateTime MissingOutDate => At(ShiftTimeTo);

        /// <summary>
        /// The day's actual sign-in.
        /// </summary>
        public DateTime FingerprintInDate => At(AcTimeIn);

        /// <summary>
        /// The day's actual sign-out.
        /// </summary>
        public DateTime FingerprintOutDate => At(AcTimeOut);

        private DateTime At(string time)
        {
            return TimeSpan.TryParse(time, out var clock) ? Date.Date.Add(clock) : Date.Date;
        }
    }
}
