/*
 * Adds evaluation tracking to Appraisal.EvaluationTypeEmployeeElement: flags, dates and approver
 * codes for both the evaluation and the final evaluation. It also adds two value columns to the
 * final-details table. Down drops the same eight columns in reverse order. Its Id sorts after the
 * migrations that create and extend the final-details table, which must already exist before
 * columns can be added to it.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationTypeEmpElement : DbMigration
    {
        public override void Up()
        {
            // Both booleans default to false, so existing rows get a value. The two date columns
            // are nullable and stay NULL for existing rows.
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "IsEvaluated", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "EvaluatedDate", c => c.DateTime());
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "EvaluateApprovedByTypeCode", c => c.Int(nullable: false));
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "EvaluateApprovedByUserCode", c => c.Int(nullable: false));
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "IsFinalEvaluated", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "FinalEvaluateDate", c => c.DateTime());
            // ActualValue and NewActualValue are nullable doubles, so existing detail rows hold
            // NULL in both.
            AddColumn("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "ActualValue", c => c.Double());
            AddColumn("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "NewActualValue", c => c.Double());
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "NewActualValue");
            DropColumn("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "ActualValue");
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "FinalEvaluateDate");
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "IsFinalEvaluated");
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "EvaluateApprovedByUserCode");
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "EvaluateApprovedByTypeCode");
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "EvaluatedDate");
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "IsEvaluated");
        }
    }
}
