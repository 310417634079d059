/*
 * Replaces the header table's IsFinalApproved flag with a required IsSentToManger flag and a
 * nullable SendToMangerDate, and Down reverses the swap.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationTypeEmployeeElement : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "IsSentToManger", c => c.Boolean(nullable: false));
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "SendToMangerDate", c => c.DateTime());
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "IsFinalApproved");
        }
        
        /// <summary>
        /// Re-adding IsFinalApproved restores the column but not the values that Up discarded when
        /// it dropped it.
        /// </summary>
        public override void Down()
        {
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "IsFinalApproved", c => c.Boolean(nullable: false));
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "SendToMangerDate");
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "IsSentToManger");
        }
    }
}
