/*
 * Exercises the workflow repositories against a live SQL Server database. Each test writes through
 * a repository or through raw ADO.NET commands, reads the result back through a second repository
 * or connection, and checks the stored values. Mappings.Initialize runs once in the static
 * constructor, before any repository is created. Tests that insert rows delete them afterwards,
 * and the closing test puts its changed configuration value back. All of them depend on lookup and
 * track rows already present in ERP_Branch.
 */
using System;
using BLL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// The workflow context (WorkFlowEntities, its database-first model embedded in DAL.WorkFlow) over the SQL Server
    /// stand-in, through the program's own repositories.
    /// </summary>
    public class WorkFlowTests
    {
        /// <summary>
        /// Every repository and raw connection in this class uses this one connection string, so
        /// all tests share the same database and its data.
        /// </summary>
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        /// <summary>
        /// A static constructor runs once, before the class is first used. xUnit creates a new
        /// instance for each test, so this keeps the initialization from being repeated per test.
        /// </summary>
        static WorkFlowTests()
        {
            Mappings.Initialize();
        }

        [Fact]
        public void A_direction_saved_through_the_repository_reads_back_by_its_generated_code()
        {
            // Eight hex digits of a new GUID make the name unique per run, so the Contains check
            // below cannot match a row left by an earlier run.
            string name = "Direction " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var writer = new DirectionRepository(BranchDatabase, Languages.English);
            // Add returns the generated code, and that code is the only key the reads below use to
            // find the row.
            int code = writer.Add(new DirectionModel { Name = name, Arabic_Name = name + " ar" });
            writer.Dispose();
            // OperationResult is read after Dispose, so the value 1 must still be there once the
            // writer is disposed.
            Assert.Equal(1, writer.OperationResult);

            // A second repository (its own context) reads the row from the database.
            var reader = new DirectionRepository(BranchDatabase, Languages.English);
            DirectionModel saved = reader.GetById(code);
            Assert.Equal(name, saved.Name);
            Assert.Equal(name + " ar", saved.Arabic_Name);
            // GetDirections must list the same row, matched on both the code and the name.
            Assert.Contains(reader.GetDirections(), d => d.DirectionCode == code && d.Name == name);
            reader.Dispose();
        }

        [Fact]
        public void An_edited_resignation_request_keeps_what_the_edit_wrote()
        {
            // WorkFlowEntities detects no changes by itself, so the repository's edit must ask it to.
            var writer = new ResignationRequestRepository(BranchDatabase, Languages.English);
            int code = writer.Add(new ResignationRequestModel { EmployeeCode = 1, TrackCode = 2, Comment = "first", ResignationDate = new DateTime(2031, 1, 31),
                CreationDate = DateTime.Now });
            // The entity is loaded and edited through the same writer, so the edit works on an
            // object that writer's context already loaded. If no change were detected, Comment
            // would still read "first" and the date would still be 2031-01-31.
            var request = writer.GetById(code);
            request.Comment = "edited";
            request.ResignationDate = new DateTime(2031, 2, 28);
            writer.Edit(request);
            writer.Dispose();

            var reader = new ResignationRequestRepository(BranchDatabase, Languages.English);
            ResignationRequestModel saved = reader.GetById(code);
            // The row is deleted before the asserts, so a failing assert does not leave it behind.
            // The values were already read into saved.
            reader.Delete(code);
            reader.Dispose();
            Assert.Equal("edited", saved.Comment);
            Assert.Equal(new DateTime(2031, 2, 28), saved.ResignationDate);
        }

        [Fact]
        public void A_failed_auto_approved_loan_signature_is_not_saved_with_the_next_one()
        {
            // The first request's track (987654) does not exist, so signing it fails; the second is on the loan track (8).
            long failing, signed;
            using (var db = new System.Data.SqlClient.SqlConnection(BranchDatabase))
            {
                db.Open();
                // SELECT SCOPE_IDENTITY() is appended so the same command returns the identity it
                // generated. ExecuteScalar returns it as a decimal, hence Convert.ToInt64.
                Func<string, long> insert = sql => Convert.ToInt64(new System.Data.SqlClient.SqlCommand(sql + "; SELECT SCOPE_IDENTITY()", db).ExecuteScalar());
                long failingRequest = insert("INSERT INTO WF_LoanRequest (TrackCode, EmployeeId, RequestDate, RecordAddDate) VALUES (987654, 1, '2031-01-05', '2031-01-05')");
                long signedRequest = insert("INSERT INTO WF_LoanRequest (TrackCode, EmployeeId, RequestDate, RecordAddDate) VALUES (8, 1, '2031-01-05', '2031-01-05')");
                // Both signatures start unapproved (Approved 0, step 1, turn 0), so any later
                // Approved value comes from the call below.
                failing = insert("INSERT INTO WF_LoanRequestSignature (LoanRequestId, StepNumber, Turn, UserId, Approved, ChangeDate) VALUES (" + failingRequest + ", 1, 0, 1, 0, '2031-01-05')");
                signed = insert("INSERT INTO WF_LoanRequestSignature (LoanRequestId, StepNumber, Turn, UserId, Approved, ChangeDate) VALUES (" + signedRequest + ", 1, 0, 1, 0, '2031-01-05')");
            }

            var repository = new LoanRequestSignatureRepository(BranchDatabase, Languages.English);
            // The failing id comes first in the list, so the second signature is handled after the
            // failure. Approved 1 from the template is expected on the second row only.
            repository.AutoApprovedSignature(new System.Collections.Generic.List<long> { failing, signed },
                new RequestSignature { Approved = 1, Turn = 1, SignatureComment = "auto", SignatureDate = new DateTime(2031, 1, 20), SignatureTime = "08:00:00" });

            using (var db = new System.Data.SqlClient.SqlConnection(BranchDatabase))
            {
                db.Open();
                Func<long, int> approved = id => Convert.ToInt32(new System.Data.SqlClient.SqlCommand("SELECT Approved FROM WF_LoanRequestSignature WHERE LoanRequestSignatureId = " + id, db).ExecuteScalar());
                // Both values are read before the cleanup deletes the rows.
                int failingApproved = approved(failing), signedApproved = approved(signed);
                // Requests are deleted first, found through the signatures that still point at
                // them. Deleting the signatures first would leave no way to find the requests.
                new System.Data.SqlClient.SqlCommand("DELETE FROM WF_LoanRequest WHERE LoanRequestId IN (SELECT LoanRequestId FROM WF_LoanRequestSignature WHERE LoanRequestSignatureId IN (" + failing + ", " + signed + "))", db).ExecuteNonQuery();
                new System.Data.SqlClient.SqlCommand("DELETE FROM WF_LoanRequestSignature WHERE LoanRequestSignatureId IN (" + failing + ", " + signed + ")", db).ExecuteNonQuery();
                Assert.Equal(0, failingApproved);
                Assert.Equal(1, signedApproved);
            }
        }

        [Fact]
        public void An_employee_track_added_through_the_repository_returns_its_generated_key()
        {
            var repository = new EmployeeTrackRepository(BranchDatabase, Languages.English);
            // The cleanup below deletes every track row for EmployeeId 987654, including any left
            // by an earlier run.
            int key = repository.Add(new EmployeeTrackModel { EmployeeId = 987654, RequestTypeId = 987 });
            repository.Dispose();

            using (var db = new System.Data.SqlClient.SqlConnection(BranchDatabase))
            {
                db.Open();
                // MAX returns the newest row for the employee. Because identity values grow, that
                // is the row just added, even if leftovers from an earlier run exist; it is
                // compared with the key Add returned.
                int stored = Convert.ToInt32(new System.Data.SqlClient.SqlCommand("SELECT MAX(EmployeeTrackId) FROM WF_EmployeeTrack WHERE EmployeeId = 987654", db).ExecuteScalar());
                new System.Data.SqlClient.SqlCommand("DELETE FROM WF_EmployeeTrack WHERE EmployeeId = 987654", db).ExecuteNonQuery();
                Assert.Equal(stored, key);
            }
        }

        [Fact]
        public void Vacation_types_asked_for_outside_the_plan_are_those_outside_it()
        {
            // The first data's types (0, 1, 2) are all outside the vacation plan.
            var repository = new LookupRepository(BranchDatabase, Languages.English);
            // With false the list must include type 2, which is outside the plan; with true it
            // must leave type 2 out.
            Assert.Contains(repository.GetVacationTypesAttendance(false), t => t.VacationCode == 2);
            Assert.DoesNotContain(repository.GetVacationTypesAttendance(true), t => t.VacationCode == 2);
            // The not-closed variant called with false also lists type 2.
            Assert.Contains(repository.GetVacationTypesAttendanceNotClosed(false), t => t.VacationCode == 2);
            repository.Dispose();
        }

        [Fact]
        public void A_refused_cancel_penalty_request_leaves_the_penalty_open()
        {
            long penalty, cancel, signature;
            using (var db = new System.Data.SqlClient.SqlConnection(BranchDatabase))
            {
                db.Open();
                Func<string, long> insert = sql => Convert.ToInt64(new System.Data.SqlClient.SqlCommand(sql + "; SELECT SCOPE_IDENTITY()", db).ExecuteScalar());
                penalty = insert("INSERT INTO WF_PenaltyRequest (TrackCode, EmployeeCode, MainType, Closed, PenaltyDate, CreationDate) VALUES (8, 1, 0, 0, '2031-01-05', '2031-01-05')");
                // The cancel request (MainType 1) names the penalty through CancelRequestNumber.
                // Its single pending signature is the one signed below.
                cancel = insert("INSERT INTO WF_PenaltyRequest (TrackCode, EmployeeCode, MainType, Closed, CancelRequestNumber, PenaltyDate, CreationDate) VALUES (8, 1, 1, 0, " + penalty + ", '2031-01-05', '2031-01-06')");
                signature = insert("INSERT INTO WF_PenaltyRequestSignature (PenaltyRequestCode, StepNumber, Turn, UserCode, Approved, ChangeDate) VALUES (" + cancel + ", 1, 0, 1, 0, '2031-01-06')");
            }

            // closed is declared outside the try, so the finally block can fill it and the assert
            // can run after the cleanup.
            object closed;
            try
            {
                var repository = new PenaltyRequestSignatureRepository(BranchDatabase, Languages.English);
                // Approved 2, with the comment "refused", is what SaveSignature receives. The
                // nextSignId it gives back is not checked.
                repository.SaveSignature(new PenaltyRequestSignatureModel { PenaltyRequestCode = (int)cancel, PenaltyRequestSignatureCode = (int)signature, UserCode = 1,
                    Approved = 2, Turn = 1, SignatureComment = "refused", SignatureDate = new DateTime(2031, 1, 20), SignatureTime = "08:00:00" }, out int nextSignId);
                repository.Dispose();
            }
            finally
            {
                // The cleanup runs in finally so the rows are removed even when SaveSignature
                // throws. Closed is read first, before the rows are deleted.
                using (var db = new System.Data.SqlClient.SqlConnection(BranchDatabase))
                {
                    db.Open();
                    closed = new System.Data.SqlClient.SqlCommand("SELECT Closed FROM WF_PenaltyRequest WHERE PenaltyRequestCode = " + penalty, db).ExecuteScalar();
                    new System.Data.SqlClient.SqlCommand("DELETE FROM WF_PenaltyRequestSignature WHERE PenaltyRequestSignatureCode = " + signature, db).ExecuteNonQuery();
                    // The signature is deleted before the two requests.
                    new System.Data.SqlClient.SqlCommand("DELETE FROM WF_PenaltyRequest WHERE PenaltyRequestCode IN (" + penalty + ", " + cancel + ")", db).ExecuteNonQuery();
                }
            }
            // Convert.ToBoolean turns the bit column into a bool. The original penalty, not the
            // cancel request, must still have Closed false.
            Assert.False(Convert.ToBoolean(closed));
        }

        [Fact]
        public void The_last_closing_keeps_its_year_and_month_when_the_start_day_is_past_the_month_end()
        {
            // The seeded closed month, 2026/11, has 30 days; the transactions start on the 31st.
            var repository = new CommonRepository(BranchDatabase, Languages.English);
            // The call below runs with HttpContext.Current set to this context, so the context is
            // given an in-process session carrying the connection string under
            // BranchAppConnection.
            var context = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://127.0.0.1/", ""), new System.Web.HttpResponse(new System.IO.StringWriter()));
            System.Web.SessionState.SessionStateUtility.AddHttpSessionStateToContext(context, new System.Web.SessionState.HttpSessionStateContainer("test",
                new System.Web.SessionState.SessionStateItemCollection(), new System.Web.HttpStaticObjectsCollection(), 20, true, System.Web.HttpCookieMode.UseCookies,
                System.Web.SessionState.SessionStateMode.InProc, false));
            context.Session["BranchAppConnection"] = BranchDatabase;
            ClosingModel closing;
            using (var db = new System.Data.SqlClient.SqlConnection(BranchDatabase))
            {
                db.Open();
                // WFStartPeriodTransaction is set to 31 only for the call. The finally block puts
                // it back to 1, even when the call throws.
                new System.Data.SqlClient.SqlCommand("UPDATE ConfigParameter SET ConfigValue = '31' WHERE ConfigKey = 'WFStartPeriodTransaction'", db).ExecuteNonQuery();
                System.Web.HttpContext.Current = context;
                try
                {
                    closing = repository.GetMaxClosingYearMonthByConfig(true);
                }
                finally
                {
                    // HttpContext.Current is cleared so this context does not stay attached to the
                    // thread for other tests.
                    System.Web.HttpContext.Current = null;
                    new System.Data.SqlClient.SqlCommand("UPDATE ConfigParameter SET ConfigValue = '1' WHERE ConfigKey = 'WFStartPeriodTransaction'", db).ExecuteNonQuery();
                }
            }
            repository.Dispose();
            Assert.NotNull(closing);
            // CloseDate must be the last day of the returned year and month. For 2026/11,
            // DaysInMonth gives 30, so the expected date is 2026-11-30, not a date pushed into
            // December by the start day 31.
            Assert.Equal(new DateTime(closing.PYear, closing.Period, DateTime.DaysInMonth(closing.PYear, closing.Period)), closing.CloseDate);
        }
    }
}
