/*
 * Entity Framework migration that removes the KpiRatio and CompetencyRatio columns from
 * Appraisal.AppraisalCategory; Down adds them back.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DeleteColoumAppraisalCategory : DbMigration
    {
        public override void Up()
        {
            DropColumn("Appraisal.AppraisalCategory", "KpiRatio");
            DropColumn("Appraisal.AppraisalCategory", "CompetencyRatio");
        }
        
        public override void Down()
        {
            AddColumn("Appraisal.AppraisalCategory", "CompetencyRatio", c => c.Byte(nullable: false));
            AddColumn("Appraisal.AppraisalCategory", "KpiRatio", c => c.Byte(nullable: false));
        }
    }
}
