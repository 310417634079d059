using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Attendance;
using Models.Base;

namespace BLL.Attendance
{
    /// <summary>
    /// The employee's own registration of leaving work: one registration a day in the branch's
    /// attendance movements (TimeCheckInOut).
    /// </summary>
    public class AttendanceLeavingRegistrationRepositry : BaseRepository, IDisposable
    {
        public AttendanceLeavingRegistrationRepositry(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The employee's movements dated between the two days (a day not given does not bound), the latest first.
        /// </summary>
        public List<TimeCheckInOutPureDataModel> GettimeCheckInOutPureDataByEmployeeCode(int employeeCode, DateTime? fromDate, DateTime? toDate)
        {
            return DapperDataLayer.Query<TimeCheckInOutPureDataModel>(ConnectionString,
                "SELECT [EmployeeCode], [AddBy], [MDT], [MyDate], [AddDate] FROM [dbo].[TimeCheckInOut] " +
                "WHERE [EmployeeCode] = @EmployeeCode AND (@FromDate IS NULL OR CAST([MyDate] AS date) >= @FromDate) " +
                "AND (@ToDate IS NULL OR CAST([MyDate] AS date) <= @ToDate) ORDER BY [MDT] DESC",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "FromDate", fromDate?.Date }, { "ToDate", toDate?.Date } }).ToList();
        }

        /// <summary>
        /// Registers the employee's leaving on the day of the model's MyDate. OperationResult is -1
        /// when the employee has registered on that day already, else the rows written.
        /// </summary>
        public void AttendanceLeavingRegistrationToday(TimeCheckInOutPureDataModel model)
        {
            var day = (model.MyDate ?? model.AddDate).Date;
            int registered = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[TimeCheckInOut] WHERE [EmployeeCode] = @EmployeeCode AND CAST([MyDate] AS date) = @Day AND [AddBy] IS NOT NULL",
                new Dictionary<string, object> { { "EmployeeCode", model.EmployeeCode }, { "Day", day } });
            if (registered > 0)
            {
                OperationResult = -1;
                return;
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "INSERT INTO [dbo].[TimeCheckInOut] ([EmployeeCode], [AddBy], [MDT], [MyDate], [AddDate]) VALUES (@EmployeeCode, @AddBy, @MDT, @MyDate, @AddDate)",
                new Dictionary<string, object>
                {
                    { "EmployeeCode", model.EmployeeCode }, { "AddBy", model.AddBy }, { "MDT", model.MDT },
                    { "MyDate", model.MyDate }, { "AddDate", model.AddDate }
                });
        }

        public void Dispose()
        {
        }
    }
}
