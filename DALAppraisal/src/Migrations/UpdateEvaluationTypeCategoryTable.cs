/*
 * Adds a required IsMandatory flag and a required double Percentage to each evaluation type
 * category; Down drops them in the reverse of the order Up added them.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationTypeCategoryTable : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationTypeCategory", "IsMandatory", c => c.Boolean(nullable: false));
            AddColumn("Appraisal.EvaluationTypeCategory", "Percentage", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationTypeCategory", "Percentage");
            DropColumn("Appraisal.EvaluationTypeCategory", "IsMandatory");
        }
    }
}
