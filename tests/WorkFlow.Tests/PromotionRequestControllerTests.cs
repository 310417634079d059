/*
 * Checks the rule that an employee's open promotion request blocks a new one, against a live
 * branch database. The test inserts an open row for a random employee, reads back its code, then
 * asks the repository to validate three requests. ValidatePromotionRequest answers -1 for a
 * refused request and 1 for an allowed one.
 */
using System;
using System.Collections.Generic;
using BLL.WorkFlow;
using DAL.Base45;
using Models.Base;
using Models.WorkFlow;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// A promotion request is refused while the employee has another one still open (pending HR, not closed, not
    /// refused by the department); the request being edited does not block itself.
    /// </summary>
    public class PromotionRequestControllerTests
    {
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        [Fact]
        public void AnOpenRequestOfTheEmployeeBlocksAnotherButNotItself()
        {
            // Next(99999999) returns 0 to 99999998, so the code falls between 900000000 and
            // 999999998; a fresh code keeps rows from earlier runs out of the check.
            int employeeCode = 900000000 + new Random().Next(99999999);
            DapperDataLayer.Execute(BranchDatabase,
                "INSERT INTO [dbo].[WF_PromotionRequest] ([Closed], [MainType], [TrackCode], [DepartmentApproval], [CreationDate], [CreatedBy], [EmployeeCode], [HRApproval], [IsFromAppraisal], [PromotionReasonCode]) " +
                "VALUES (@No, 0, 0, 0, @CreationDate, 1, @EmployeeCode, 0, @No, 0)",
                new Dictionary<string, object> { { "No", false }, { "CreationDate", DateTime.Now }, { "EmployeeCode", employeeCode } });
            // MAX over this employee's rows picks the row just inserted, as long as no earlier row
            // carries the same random code.
            int code = DapperDataLayer.ExecuteScalar<int>(BranchDatabase,
                "SELECT MAX([PromotionRequestCode]) FROM [dbo].[WF_PromotionRequest] WHERE [EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } });

            using (var repository = new PromotionRequestRepository(BranchDatabase, Languages.English))
            {
                Assert.Equal(-1, repository.ValidatePromotionRequest(new PromotionRequestModel { EmployeeCode = employeeCode }));
                Assert.Equal(1, repository.ValidatePromotionRequest(new PromotionRequestModel { EmployeeCode = employeeCode, PromotionRequestCode = code }));
                Assert.Equal(1, repository.ValidatePromotionRequest(new PromotionRequestModel { EmployeeCode = employeeCode + 1 }));
            }
        }
    }
}
