/*
 * Adds a required boolean BlockEvaluate column to Appraisal.EmployeeEvaluation, and Down removes
 * it again.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddBlockEvaluateToEmployeeEvaluation : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EmployeeEvaluation", "BlockEvaluate", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column discards every stored BlockEvaluate value, so rolling back and
            // then reapplying loses data.
            DropColumn("Appraisal.EmployeeEvaluation", "BlockEvaluate");
        }
    }
}
