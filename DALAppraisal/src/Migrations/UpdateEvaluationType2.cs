/*
 * Adds a nullable integer CurveCode column to EvaluationType, with no foreign key or index, so
 * values are not checked against Curve.
 */
namespace DAL.Appraisal.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationType2 : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationType", "CurveCode", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationType", "CurveCode");
        }
    }
}
