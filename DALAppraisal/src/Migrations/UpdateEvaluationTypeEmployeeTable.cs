/*
 * Adds required department, section and division code columns to Appraisal.EvaluationTypeEmployee,
 * limited to four, six and two characters.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationTypeEmployeeTable : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationTypeEmployee", "DepartmentCode", c => c.String(nullable: false, maxLength: 4));
            AddColumn("Appraisal.EvaluationTypeEmployee", "SectionCode", c => c.String(nullable: false, maxLength: 6));
            AddColumn("Appraisal.EvaluationTypeEmployee", "DivisionCode", c => c.String(nullable: false, maxLength: 2));
        }
        
        /// <summary>
        /// The three columns are dropped in the reverse of the order Up added them, and any codes
        /// stored in them are lost.
        /// </summary>
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationTypeEmployee", "DivisionCode");
            DropColumn("Appraisal.EvaluationTypeEmployee", "SectionCode");
            DropColumn("Appraisal.EvaluationTypeEmployee", "DepartmentCode");
        }
    }
}
