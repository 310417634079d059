/*
 * Adds a delegation for a random employee and checks CheckDelegationFound against it. A range that
 * shares even the saved one's last day counts as an overlap, and a range starting the day after
 * does not. A range carrying the saved delegation's own id is not counted, so editing that
 * delegation is not refused. After Delete, the same overlapping range is no longer refused.
 */
using System;
using BLL.Personal;
using Models.Base;
using Models.Personal;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// The rule the employee delegation screen saves by (EmployeeDelegationController.Save): an employee has one
    /// delegation at a time, through the program's own repository over the SQL Server stand-in.
    /// </summary>
    public class EmployeeDelegationControllerTests
    {
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        [Fact]
        public void A_delegation_overlapping_another_of_the_employee_is_refused_until_that_one_is_deleted()
        {
            // Employee ids from 800000 up, chosen at random, keep rows from earlier runs from
            // overlapping this one.
            int employeeId = 800000 + new Random().Next(100000);
            using (var repository = new EmployeeDelegationRepositry(BranchDatabase, Languages.English))
            {
                int delegationId = repository.Add(new EmpDelegationModel
                {
                    EmployeeId = employeeId, DelegatorId = employeeId + 1, RowStatusCode = (int)RowStatuses.Active,
                    FromDate = new DateTime(2026, 1, 1), ToDate = new DateTime(2026, 1, 10)
                });
                // Starts on the 10th, the saved delegation's last day, so a shared end day counts
                // as an overlap.
                var overlapping = new EmpDelegationModel { EmployeeId = employeeId, FromDate = new DateTime(2026, 1, 10), ToDate = new DateTime(2026, 1, 20) };
                var after = new EmpDelegationModel { EmployeeId = employeeId, FromDate = new DateTime(2026, 1, 11), ToDate = new DateTime(2026, 1, 20) };
                // The dates fall inside the saved range, but DelegationId matches the saved row,
                // which the check leaves out.
                var itself = new EmpDelegationModel { DelegationId = delegationId, EmployeeId = employeeId, FromDate = new DateTime(2026, 1, 2), ToDate = new DateTime(2026, 1, 9) };

                Assert.True(repository.CheckDelegationFound(overlapping));
                Assert.False(repository.CheckDelegationFound(after));
                Assert.False(repository.CheckDelegationFound(itself));

                repository.Delete(delegationId);
                // OperationResult 1 marks a delete that succeeded, which must happen before the
                // overlap is freed.
                Assert.Equal(1, repository.OperationResult);
                Assert.False(repository.CheckDelegationFound(overlapping));
            }
        }
    }
}
