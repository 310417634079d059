/*
 * Adds an optional double ElementWeight column to EmployeeEvaluationItem, so existing rows hold
 * null there, and Down drops the column and its values.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class updateEmployeeEvaluationElementWeight : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EmployeeEvaluationItem", "ElementWeight", c => c.Double());
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EmployeeEvaluationItem", "ElementWeight");
        }
    }
}
