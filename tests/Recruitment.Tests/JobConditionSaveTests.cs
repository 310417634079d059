/*
 * Runs the condition repository against the branch database. It adds two conditions and saves both
 * for one position. It then ties a workflow request row to the dropped condition's
 * position-condition row and saves only the kept condition. It checks that the save reports the
 * deletion, that the kept row took the new mandatory flag and that the request row is gone. The
 * finally block removes this position's conditions and both added conditions, so a rerun starts
 * clean even after a failed assertion.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using BLL.Common;
using DAL.Base45;
using Models.Base;
using Models.BasicData;
using Xunit;

namespace Recruitment.Tests
{
    /// <summary>
    /// Saving a job's conditions (JobController.SaveJobCondition) over the SQL Server stand-in: a condition left
    /// out is deleted with the requests' rows that refer to it, and the save says so, which the controller turns
    /// into its "deleted item related data" message.
    /// </summary>
    public class JobConditionSaveTests
    {
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";
        /// <summary>
        /// This fixed position code marks every PositionCondition row the test writes, so the
        /// cleanup can delete them by it.
        /// </summary>
        private const string PositionCode = "TEST-JOB-CONDITIONS";

        [Fact]
        public void A_condition_left_out_is_deleted_with_the_request_rows_that_refer_to_it()
        {
            var repository = new ConditionRepository(BranchDatabase, Languages.English);
            int kept = repository.Add(new ConditionModel { ConditionCategoryCode = 1, Name = "Kept" });
            int dropped = repository.Add(new ConditionModel { ConditionCategoryCode = 1, Name = "Dropped" });
            var position = new Dictionary<string, object> { { "PositionCode", PositionCode } };
            try
            {
                // Nothing is left out on the first save, so it is expected to return false, with
                // OperationResult 2 for the two conditions.
                Assert.False(repository.SavePositionCondition(new List<PositionConditionModel>
                {
                    new PositionConditionModel { PositionCode = PositionCode, ConditionCode = kept },
                    new PositionConditionModel { PositionCode = PositionCode, ConditionCode = dropped }
                }));
                Assert.Equal(2, repository.OperationResult);
                int droppedRow = DapperDataLayer.ExecuteScalar<int>(BranchDatabase,
                    "SELECT [PositionConditionCode] FROM [dbo].[PositionCondition] WHERE [PositionCode] = @PositionCode AND [ConditionCode] = @ConditionCode",
                    new Dictionary<string, object> { { "PositionCode", PositionCode }, { "ConditionCode", dropped } });
                // The request row points at the dropped condition's PositionConditionCode, read
                // just above. The second save must remove it together with that condition.
                DapperDataLayer.Execute(BranchDatabase, "INSERT INTO [dbo].[WF_MasterRequestsCondition] ([MasterRequestCode], [PositionConditionCode]) VALUES (-1, @Code)",
                    new Dictionary<string, object> { { "Code", droppedRow } });

                // True here is the sign that a condition was left out and deleted with its
                // referring rows.
                Assert.True(repository.SavePositionCondition(new List<PositionConditionModel>
                {
                    new PositionConditionModel { PositionCode = PositionCode, ConditionCode = kept, IsMandatory = true }
                }));

                Assert.NotEqual(OperationResultType.NoChanges, repository.OperationResult);
                var left = repository.GetPositionConditionToJob(PositionCode);
                Assert.Equal(kept, Assert.Single(left).ConditionCode);
                Assert.True(left[0].IsMandatory);
                Assert.Equal(0, DapperDataLayer.ExecuteScalar<int>(BranchDatabase, "SELECT COUNT(1) FROM [dbo].[WF_MasterRequestsCondition] WHERE [PositionConditionCode] = @Code",
                    new Dictionary<string, object> { { "Code", droppedRow } }));
            }
            finally
            {
                DapperDataLayer.Execute(BranchDatabase, "DELETE FROM [dbo].[PositionCondition] WHERE [PositionCode] = @PositionCode", position);
                repository.Delete(kept);
                repository.Delete(dropped);
            }
        }
    }
}
