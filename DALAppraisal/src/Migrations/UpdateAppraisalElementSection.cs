/*
 * Entity Framework migration that adds two non-nullable boolean flag columns, one on
 * Appraisal.AppraisalElement and one on Appraisal.AppraisalElementSection. Down drops them again
 * in reverse order.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateAppraisalElementSection : DbMigration
    {
        public override void Up()
        {
            // The default of false gives rows that already exist a value for the new non-nullable
            // column.
            AddColumn("Appraisal.AppraisalElement", "ForAllCompany", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("Appraisal.AppraisalElementSection", "ForAllPosition", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.AppraisalElementSection", "ForAllPosition");
            DropColumn("Appraisal.AppraisalElement", "ForAllCompany");
        }
    }
}
