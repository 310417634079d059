/*
 * Adds required double columns WeightCompetency and WeightKPI to Appraisal.EvaluationTypeCategory
 * and drops them on downgrade.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationTypeCategory : DbMigration
    {
        public override void Up()
        {
            // Unlike the EmployeeEvaluationCategory weights, these columns are non-nullable and
            // carry no default annotation.
            AddColumn("Appraisal.EvaluationTypeCategory", "WeightCompetency", c => c.Double(nullable: false));
            AddColumn("Appraisal.EvaluationTypeCategory", "WeightKPI", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationTypeCategory", "WeightKPI");
            DropColumn("Appraisal.EvaluationTypeCategory", "WeightCompetency");
        }
    }
}
