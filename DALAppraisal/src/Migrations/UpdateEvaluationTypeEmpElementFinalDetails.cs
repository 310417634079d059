/*
 * Adds an optional Comment column to the final-details table, stored as non-Unicode text of at
 * most 500 characters. Down removes it.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationTypeEmpElementFinalDetails : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "Comment", c => c.String(maxLength: 500, unicode: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationTypeEmployeeElementFinalDetails", "Comment");
        }
    }
}
