/*
 * Adds an integer TargetValue column to Appraisal.AppraisalElement; Down drops it.
 */
namespace DAL.Appraisal.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class UpdateAppraisalElement : DbMigration
    {
        public override void Up()
        {
            // With no arguments the column is nullable, so existing rows can stay null.
            AddColumn("Appraisal.AppraisalElement", "TargetValue", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.AppraisalElement", "TargetValue");
        }
    }
}
