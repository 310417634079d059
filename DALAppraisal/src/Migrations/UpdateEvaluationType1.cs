/*
 * Adds a nullable integer ReportCode column to Appraisal.EvaluationType, and Down drops it again.
 */
namespace DAL.Appraisal.Migrations
{
    using DALTATOInfrastructureBase;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationType1 : DbMigration
    {
        public override void Up()
        {
            // The column is nullable, so existing rows get null and need no backfill.
            this.AddColumn("Appraisal.EvaluationType", "ReportCode", c => c.Int());
        }
        
        public override void Down()
        {
            this.DropColumn("Appraisal.EvaluationType", "ReportCode");
        }
    }
}
