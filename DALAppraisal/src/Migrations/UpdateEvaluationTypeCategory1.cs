/*
 * Links Appraisal.EvaluationTypeCategory to Appraisal.AttendancePointSetup through a new nullable
 * AttendancePointSetupCode column, backed by an index and a foreign key; Down removes these in
 * reverse order.
 */
namespace DAL.Appraisal.Migrations
{
    using DALTATOInfrastructureBase;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationTypeCategory1 : DbMigration
    {
        public override void Up()
        {
            // The column is nullable, so existing categories start with no setup and still satisfy
            // the constraint added below.
            this.AddColumn("Appraisal.EvaluationTypeCategory", "AttendancePointSetupCode", c => c.Int());
            this.CreateIndex("Appraisal.EvaluationTypeCategory", "AttendancePointSetupCode");
            // The foreign key is added last, after the column it constrains exists.
            this.AddForeignKey("Appraisal.EvaluationTypeCategory", "AttendancePointSetupCode", "Appraisal.AttendancePointSetup", "AttendancePointSetupCode");
        }
        
        public override void Down()
        {
            // The constraint has to go before its column can be dropped.
            this.DropForeignKey("Appraisal.EvaluationTypeCategory", "AttendancePointSetupCode", "Appraisal.AttendancePointSetup");
            this.DropIndex("Appraisal.EvaluationTypeCategory", new[] { "AttendancePointSetupCode" });
            this.DropColumn("Appraisal.EvaluationTypeCategory", "AttendancePointSetupCode");
        }
    }
}
