/*
 * Adds two required byte columns to the Appraisal.EvaluationTypeSetup table created by
 * AddEvaluationTypeSetup, next to its minimum-evaluator counts; Down removes them.
 */
namespace DAL.Appraisal.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTypeToEvaluationTypeSeup : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationTypeSetup", "MinStaffEvalBySameDepartmentType", c => c.Byte(nullable: false));
            AddColumn("Appraisal.EvaluationTypeSetup", "MinStaffEvalByOtherDepartmentType", c => c.Byte(nullable: false));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of the order Up added them.
            DropColumn("Appraisal.EvaluationTypeSetup", "MinStaffEvalByOtherDepartmentType");
            DropColumn("Appraisal.EvaluationTypeSetup", "MinStaffEvalBySameDepartmentType");
        }
    }
}
