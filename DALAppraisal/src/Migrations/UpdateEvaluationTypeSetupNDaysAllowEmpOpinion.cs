/*
 * Entity Framework migration that adds two non-nullable integer day-count columns to
 * Appraisal.EvaluationTypeSetup. Down drops them in the reverse order.
 */
namespace DAL.Appraisal.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationTypeSetupNDaysAllowEmpOpinion : DbMigration
    {
        public override void Up()
        {
            // No defaultValue is passed here, unlike the boolean columns in other migrations, so
            // the SQL generator decides how existing rows are filled.
            AddColumn("Appraisal.EvaluationTypeSetup", "NumDaysAllowedForEmpOpinionEvaluationElements", c => c.Int(nullable: false));
            AddColumn("Appraisal.EvaluationTypeSetup", "NumDaysAllowedForEmpOpinionEvaluation", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationTypeSetup", "NumDaysAllowedForEmpOpinionEvaluation");
            DropColumn("Appraisal.EvaluationTypeSetup", "NumDaysAllowedForEmpOpinionEvaluationElements");
        }
    }
}
