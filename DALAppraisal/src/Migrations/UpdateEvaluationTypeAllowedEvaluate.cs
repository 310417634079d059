/*
 * Adds a required integer AppraisalCategoryCode column to the evaluation-type allowed-evaluate
 * table, with no foreign key or index. Down drops it.
 */
namespace DAL.Appraisal.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationTypeAllowedEvaluate : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationTypeAllowedEvaluate", "AppraisalCategoryCode", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationTypeAllowedEvaluate", "AppraisalCategoryCode");
        }
    }
}
