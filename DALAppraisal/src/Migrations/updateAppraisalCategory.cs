/*
 * Entity Framework migration that changes two minimum-element columns of
 * Appraisal.AppraisalCategory from short to non-nullable double; Down changes them back.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class updateAppraisalCategory : DbMigration
    {
        public override void Up()
        {
            AlterColumn("Appraisal.AppraisalCategory", "MinPerformanceIndicatorElements", c => c.Double(nullable: false));
            AlterColumn("Appraisal.AppraisalCategory", "MinCompetencyElements", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // Going back to short cannot keep fractional values, so a stored 2.5 does not fit.
            AlterColumn("Appraisal.AppraisalCategory", "MinCompetencyElements", c => c.Short(nullable: false));
            AlterColumn("Appraisal.AppraisalCategory", "MinPerformanceIndicatorElements", c => c.Short(nullable: false));
        }
    }
}
