/*
 * Entity Framework migration that adds the Appraisal.EmployeeEvaluationItem table, with one row
 * per appraisal element scored under an EmployeeEvaluationCategory row, and drops it again in
 * Down. Its Id sorts after the category migration's Id, so Up runs once that table exists and Down
 * runs before that table is dropped.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddEmployeeEvaluationItemTable : DbMigration
    {
        public override void Up()
        {
            // Only Remarks, RowStatus and LastModifiedDateTime may be null. LastModifiedBy is
            // required and capped at 10 characters. Both foreign keys omit cascade delete, so
            // deleting a referenced category row or element fails while items still point to it.
            CreateTable(
                "Appraisal.EmployeeEvaluationItem",
                c => new
                    {
                        EmployeeEvaluationItemCode = c.Int(nullable: false, identity: true),
                        EmployeeEvaluationCategoryCode = c.Int(nullable: false),
                        AppraisalElementCode = c.Int(nullable: false),
                        Assessment = c.Double(nullable: false),
                        AssessmentPercentage = c.Double(nullable: false),
                        MaximumScore = c.Int(nullable: false),
                        Score = c.Int(nullable: false),
                        AssessmentDate = c.DateTime(nullable: false),
                        Remarks = c.String(),
                        RowStatus = c.Int(),
                        LastModifiedDateTime = c.DateTime(),
                        LastModifiedBy = c.String(nullable: false, maxLength: 10),
                    })
                .PrimaryKey(t => t.EmployeeEvaluationItemCode)
                .ForeignKey("Appraisal.AppraisalElement", t => t.AppraisalElementCode)
                .ForeignKey("Appraisal.EmployeeEvaluationCategory", t => t.EmployeeEvaluationCategoryCode)
                .Index(t => t.EmployeeEvaluationCategoryCode)
                .Index(t => t.AppraisalElementCode);
            
        }
        
        public override void Down()
        {
            // Reverses Up in the opposite order: foreign keys first, then their indexes, then the
            // table.
            DropForeignKey("Appraisal.EmployeeEvaluationItem", "EmployeeEvaluationCategoryCode", "Appraisal.EmployeeEvaluationCategory");
            DropForeignKey("Appraisal.EmployeeEvaluationItem", "AppraisalElementCode", "Appraisal.AppraisalElement");
            DropIndex("Appraisal.EmployeeEvaluationItem", new[] { "AppraisalElementCode" });
            DropIndex("Appraisal.EmployeeEvaluationItem", new[] { "EmployeeEvaluationCategoryCode" });
            DropTable("Appraisal.EmployeeEvaluationItem");
        }
    }
}
