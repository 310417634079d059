/*
 * Adds a required integer EvaluatedByUserCode column to Appraisal.EvaluationTypeEmployeeElement,
 * and Down drops it.
 */
namespace DAL.Appraisal.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    public sealed partial class UpdateEvaluationEmployeeElement : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationTypeEmployeeElement", "EvaluatedByUserCode", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Rolling back discards every recorded EvaluatedByUserCode value.
            DropColumn("Appraisal.EvaluationTypeEmployeeElement", "EvaluatedByUserCode");
        }
    }
}
