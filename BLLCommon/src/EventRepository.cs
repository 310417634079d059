/*
 * Reads and writes calendar events and their invited employees with Dapper on SQL Server. The read
 * queries share the Columns and From fragments and a parameter dictionary from Parameters, whose
 * Arabic flag makes the SQL pick Arabic or English names. Add, Edit and Delete each open their own
 * connection and transaction, so an event row and its EventEmployee rows change together or not at
 * all. AddEmployees writes the invitations inside that transaction, and EventStart and EventEnd
 * choose which posted date and time is stored. The write methods report their row counts through
 * OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BLL.Base;
using Dapper;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The calendar's events (Event) and the employees invited to them (EventEmployee). A user
    /// sees the events the user made and those the user's employee is invited to.
    /// </summary>
    public class EventRepository : BaseRepository
    {
        private const string Columns =
            "e.[EventCode], e.[Title], e.[Description], e.[StartDate] AS [Start], e.[EndDate] AS [End], e.[IsAllDay], " +
            "e.[CreatedBy], e.[CreationDate], e.[CreationDateHijri], e.[ModifiedBy], e.[ModificationDate], e.[ModificationDateHijri], " +
            "CASE WHEN @Arabic = 1 THEN su.[Arabic_Name] ELSE su.[Name] END AS [CreatorName]";

        /// <summary>
        /// The LEFT JOIN keeps events whose creator has no SecurityUser row; their CreatorName is
        /// then null. The surrounding spaces let the fragment sit between Columns and a WHERE
        /// clause.
        /// </summary>
        private const string From =
            " FROM [dbo].[Event] e LEFT JOIN [dbo].[SecurityUser] su ON su.[SecurityUserCode] = e.[CreatedBy] ";

        public EventRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// An event qualifies if the user created it or an EventEmployee row links it to the
        /// employee. EXISTS keeps each event to one row however many invitations match. When
        /// employeeCode is null, the comparison with NULL is never true, so only the user's own
        /// events come back, ordered by start date.
        /// </summary>
        public List<EventModel> GetAll(int userCode, int? employeeCode)
        {
            var parameters = Parameters();
            parameters.Add("UserCode", userCode);
            parameters.Add("EmployeeCode", employeeCode);
            return DapperDataLayer.Query<EventModel>(ConnectionString,
                    "SELECT " + Columns + From +
                    "WHERE e.[CreatedBy] = @UserCode OR EXISTS (SELECT 1 FROM [dbo].[EventEmployee] ee WHERE ee.[EventCode] = e.[EventCode] AND ee.[EmployeeCode] = @EmployeeCode) " +
                    "ORDER BY e.[StartDate]",
                    parameters)
                .ToList();
        }

        /// <summary>
        /// The event without its employees; null when there is none.
        /// </summary>
        public EventModel GetById(int eventCode)
        {
            var parameters = Parameters();
            parameters.Add("EventCode", eventCode);
            // FirstOrDefault turns "no row" into null, which GetEventById relies on.
            return DapperDataLayer.Query<EventModel>(ConnectionString,
                    "SELECT " + Columns + From + "WHERE e.[EventCode] = @EventCode",
                    parameters)
                .FirstOrDefault();
        }

        /// <summary>
        /// The event with its employees (as the audit log keeps it); null when there is none.
        /// </summary>
        public EventModel GetEventById(int eventCode)
        {
            // Employees are loaded only when the event exists, so an unknown code costs one query
            // and yields null.
            var model = GetById(eventCode);
            if (model != null)
            {
                model.EventEmployees = GetEventEmployees(eventCode);
            }
            return model;
        }

        public List<EventEmployeeModel> GetEventEmployees(int eventCode)
        {
            // This query builds its own dictionary with the same Arabic key instead of calling
            // Parameters. IsChecked is fixed at 1 because every row here is an invitation. The
            // LEFT JOIN keeps invitations whose employee row is missing, with a null name and
            // section.
            return DapperDataLayer.Query<EventEmployeeModel>(ConnectionString,
                    "SELECT ee.[EmployeeCode], CASE WHEN @Arabic = 1 THEN emp.[Arabic_Name] ELSE emp.[Name] END AS [EmployeeName], emp.[SectionCode], 1 AS [IsChecked] " +
                    "FROM [dbo].[EventEmployee] ee LEFT JOIN [dbo].[Employees] emp ON emp.[EmployeeCode] = ee.[EmployeeCode] WHERE ee.[EventCode] = @EventCode",
                    new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic }, { "EventCode", eventCode } })
                .ToList();
        }

        /// <summary>
        /// The user's sections, each checked when the event invites an employee of it.
        /// </summary>
        public List<EventSectionModel> GetEventSections(int? eventCode, List<string> userSections)
        {
            var parameters = Parameters();
            parameters.Add("EventCode", eventCode);
            // A null list becomes an empty one, so the IN parameter is never null. With a null
            // eventCode the EXISTS never matches, so every section comes back unchecked.
            parameters.Add("Sections", userSections ?? new List<string>());
            return DapperDataLayer.Query<EventSectionModel>(ConnectionString,
                    "SELECT s.[SectionCode], CASE WHEN @Arabic = 1 THEN s.[Arabic_Name] ELSE s.[Name] END AS [SectionName], " +
                    "CASE WHEN EXISTS (SELECT 1 FROM [dbo].[EventEmployee] ee INNER JOIN [dbo].[Employees] emp ON emp.[EmployeeCode] = ee.[EmployeeCode] " +
                    "WHERE ee.[EventCode] = @EventCode AND emp.[SectionCode] = s.[SectionCode]) THEN 1 ELSE 0 END AS [IsChecked] " +
                    "FROM [dbo].[Sections] s WHERE s.[SectionCode] IN @Sections ORDER BY s.[SectionCode]",
                    parameters)
                .ToList();
        }

        /// <summary>
        /// The active employees of the sections, checked as isChecked says, else when the event
        /// invites them.
        /// </summary>
        public List<EventEmployeeModel> GetEventEmployees(int? eventCode, IEnumerable<string> sections, bool? isChecked)
        {
            var parameters = Parameters();
            parameters.Add("EventCode", eventCode);
            // The sections are copied into a list for the IN parameter, with null treated as
            // empty. Only employees marked Active are returned.
            parameters.Add("Sections", (sections ?? Enumerable.Empty<string>()).ToList());
            var employees = DapperDataLayer.Query<EventEmployeeModel>(ConnectionString,
                    "SELECT emp.[EmployeeCode], CASE WHEN @Arabic = 1 THEN emp.[Arabic_Name] ELSE emp.[Name] END AS [EmployeeName], emp.[SectionCode], " +
                    "CASE WHEN EXISTS (SELECT 1 FROM [dbo].[EventEmployee] ee WHERE ee.[EventCode] = @EventCode AND ee.[EmployeeCode] = emp.[EmployeeCode]) THEN 1 ELSE 0 END AS [IsChecked] " +
                    "FROM [dbo].[Employees] emp WHERE emp.[Active] = 1 AND emp.[SectionCode] IN @Sections ORDER BY emp.[EmployeeCode]",
                    parameters)
                .ToList();
            // A value in isChecked replaces the query's flag on every employee; null keeps it. For
            // example, if the event invites employee 7 and isChecked is false, employee 7 comes
            // back unchecked.
            if (isChecked.HasValue)
            {
                employees.ForEach(p => p.IsChecked = isChecked.Value);
            }
            return employees;
        }

        /// <summary>
        /// Stores the event and its employees; returns the new code, OperationResult the rows written.
        /// </summary>
        public int Add(EventModel model)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    // The INSERT and SCOPE_IDENTITY run in one batch on the same connection, so
                    // the identity read is this insert's. Single throws unless exactly one value
                    // comes back.
                    int eventCode = connection.Query<int>(
                        "INSERT INTO [dbo].[Event] ([Title], [Description], [StartDate], [EndDate], [IsAllDay], [CreatedBy], [CreationDate], [CreationDateHijri]) " +
                        "VALUES (@Title, @Description, @Start, @End, @IsAllDay, @CreatedBy, @CreationDate, @CreationDateHijri); SELECT CAST(SCOPE_IDENTITY() AS int)",
                        new { model.Title, model.Description, Start = EventStart(model), End = EventEnd(model), model.IsAllDay, model.CreatedBy, model.CreationDate, model.CreationDateHijri },
                        transaction).Single();
                    // The count is the event row plus one per distinct employee. Three invitations
                    // with one employee repeated give 1 + 2 = 3.
                    int rows = 1 + AddEmployees(connection, transaction, eventCode, model.EventEmployees);
                    // Commit comes only after every insert. An exception before it leaves the
                    // transaction uncommitted, and disposing it rolls back both the event and its
                    // invitations.
                    transaction.Commit();
                    OperationResult = rows;
                    return eventCode;
                }
            }
        }

        /// <summary>
        /// Saves the event and puts its employees in place of the old ones; OperationResult is the
        /// rows written.
        /// </summary>
        public void Edit(EventModel model)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    // rows is 0 when no event has this EventCode, including when EventCode is
                    // null, since the comparison with NULL matches nothing.
                    int rows = connection.Execute(
                        "UPDATE [dbo].[Event] SET [Title] = @Title, [Description] = @Description, [StartDate] = @Start, [EndDate] = @End, [IsAllDay] = @IsAllDay, " +
                        "[ModifiedBy] = @ModifiedBy, [ModificationDate] = @ModificationDate, [ModificationDateHijri] = @ModificationDateHijri WHERE [EventCode] = @EventCode",
                        new { model.Title, model.Description, Start = EventStart(model), End = EventEnd(model), model.IsAllDay, model.ModifiedBy, model.ModificationDate, model.ModificationDateHijri, model.EventCode },
                        transaction);
                    // Invitations are replaced only when the event row was updated. This means an
                    // unknown or null code writes nothing, and the .Value below is never reached
                    // with null.
                    if (rows > 0)
                    {
                        // All old invitations are deleted and the posted list is inserted in their
                        // place, so removed employees drop off. The deleted rows are not added to
                        // rows.
                        connection.Execute("DELETE FROM [dbo].[EventEmployee] WHERE [EventCode] = @EventCode", new { model.EventCode }, transaction);
                        rows += AddEmployees(connection, transaction, model.EventCode.Value, model.EventEmployees);
                    }
                    transaction.Commit();
                    OperationResult = rows;
                }
            }
        }

        /// <summary>
        /// Removes the event with its employees; OperationResult is the events removed.
        /// </summary>
        public void Delete(int eventCode)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    // The invitations are deleted before the event in the same transaction.
                    // OperationResult counts only Event rows, so it is 0 when no event had the
                    // code.
                    connection.Execute("DELETE FROM [dbo].[EventEmployee] WHERE [EventCode] = @EventCode", new { EventCode = eventCode }, transaction);
                    OperationResult = connection.Execute("DELETE FROM [dbo].[Event] WHERE [EventCode] = @EventCode", new { EventCode = eventCode }, transaction);
                    transaction.Commit();
                }
            }
        }

        private static int AddEmployees(SqlConnection connection, SqlTransaction transaction, int eventCode, List<EventEmployeeModel> employees)
        {
            int rows = 0;
            // A null list is treated as empty. Distinct on the employee code means an employee
            // listed twice is inserted once.
            foreach (var employeeCode in (employees ?? new List<EventEmployeeModel>()).Select(p => p.EmployeeCode).Distinct())
            {
                rows += connection.Execute(
                    "INSERT INTO [dbo].[EventEmployee] ([EventCode], [EmployeeCode]) VALUES (@EventCode, @EmployeeCode)",
                    new { EventCode = eventCode, EmployeeCode = employeeCode }, transaction);
            }
            return rows;
        }

        // The form posts the times apart from the dates: an all-day event keeps its dates, others take the times.
        private static DateTime EventStart(EventModel model)
        {
            // For example, a timed event posted with Start on some day and StartWithTime at 09:30
            // that day stores the 09:30 value. If StartWithTime was left at default(DateTime), the
            // plain Start is stored instead.
            return model.IsAllDay || model.StartWithTime == default(DateTime) ? model.Start : model.StartWithTime;
        }

        private static DateTime EventEnd(EventModel model)
        {
            // Same rule as EventStart, applied to End and EndWithTime.
            return model.IsAllDay || model.EndWithTime == default(DateTime) ? model.End : model.EndWithTime;
        }

        private Dictionary<string, object> Parameters()
        {
            // A fresh dictionary on each call lets a caller add its keys without touching another
            // query's parameters.
            return new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } };
        }
    }
}
