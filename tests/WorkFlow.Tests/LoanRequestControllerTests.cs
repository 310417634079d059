/*
 * Tests CheckDuplicateLoanRequest on lists the test builds: only another request of the same
 * LoanTypeCode whose DepartmentApproval is still Pending counts as overlap.
 */
using System.Collections.Generic;
using BLL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// A loan request overlaps another of the employee's requests of the same loan type that still waits for its decision.
    /// </summary>
    public class LoanRequestControllerTests
    {
        [Fact]
        public void AnUndecidedRequestOfTheSameTypeOverlapsAndADecidedOrOtherTypeDoesNot()
        {
            var repository = new LoanRequestRepository("data source=127.0.0.1", Languages.English);
            var request = new LoanRequestModel { LoanTypeCode = 2 };

            // The new request has no id, and the stored row 5 has type 2 and is pending, so they
            // overlap.
            Assert.True(repository.CheckDuplicateLoanRequest(request, new List<LoanRequestModel>
            {
                new LoanRequestModel { LoanRequestId = 5, LoanTypeCode = 2, DepartmentApproval = (byte)RequestStatus.Pending }
            }));
            // The approved type-2 row and the pending type-3 row each miss one condition, so
            // neither counts.
            Assert.False(repository.CheckDuplicateLoanRequest(request, new List<LoanRequestModel>
            {
                new LoanRequestModel { LoanRequestId = 5, LoanTypeCode = 2, DepartmentApproval = (byte)RequestStatus.Approved },
                new LoanRequestModel { LoanRequestId = 6, LoanTypeCode = 3, DepartmentApproval = (byte)RequestStatus.Pending }
            }));
            // With the stored row's id, the request becomes an edit of that row, and its own row
            // is left out of the comparison.
            request.LoanRequestId = 5;
            Assert.False(repository.CheckDuplicateLoanRequest(request, new List<LoanRequestModel>
            {
                new LoanRequestModel { LoanRequestId = 5, LoanTypeCode = 2, DepartmentApproval = (byte)RequestStatus.Pending }
            }));
        }
    }
}
