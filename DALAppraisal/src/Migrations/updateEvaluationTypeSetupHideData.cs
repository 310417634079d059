/*
 * Migration that adds HidePromotionStatus and HideCourses flags to Appraisal.EvaluationTypeSetup
 * and drops them on rollback. Both default to false, so existing rows get a value.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class updateEvaluationTypeSetupHideData : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationTypeSetup", "HidePromotionStatus", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("Appraisal.EvaluationTypeSetup", "HideCourses", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse order of their addition in Up.
            DropColumn("Appraisal.EvaluationTypeSetup", "HideCourses");
            DropColumn("Appraisal.EvaluationTypeSetup", "HidePromotionStatus");
        }
    }
}
