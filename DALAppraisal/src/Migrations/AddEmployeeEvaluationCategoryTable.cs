/*
 * Entity Framework migration that adds the Appraisal.EmployeeEvaluationCategory table, where each
 * row links one employee evaluation to one appraisal category with a weight and a total. Down
 * removes exactly what Up creates.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddEmployeeEvaluationCategoryTable : DbMigration
    {
        public override void Up()
        {
            // The key is generated by the database. Both foreign keys are created without cascade
            // delete, so a referenced evaluation or category cannot be deleted while rows here
            // point to it. Each foreign-key column gets its own index.
            CreateTable(
                "Appraisal.EmployeeEvaluationCategory",
                c => new
                    {
                        EmployeeEvaluationCategoryCode = c.Int(nullable: false, identity: true),
                        AppraisalCategoryCode = c.Int(nullable: false),
                        EmployeeEvaluationCode = c.Int(nullable: false),
                        WeightCriteria = c.Double(nullable: false),
                        Total = c.Double(nullable: false),
                        RowStatus = c.Int(),
                        LastModifiedDateTime = c.DateTime(),
                        LastModifiedBy = c.String(nullable: false, maxLength: 10),
                    })
                .PrimaryKey(t => t.EmployeeEvaluationCategoryCode)
                .ForeignKey("Appraisal.AppraisalCategory", t => t.AppraisalCategoryCode)
                .ForeignKey("Appraisal.EmployeeEvaluation", t => t.EmployeeEvaluationCode)
                .Index(t => t.EmployeeEvaluationCode)
                .Index(t => t.AppraisalCategoryCode);
            
        }
        
        public override void Down()
        {
            // Constraints are dropped first, then the indexes on their columns, then the table.
            DropForeignKey("Appraisal.EmployeeEvaluationCategory", "EmployeeEvaluationCode", "Appraisal.EmployeeEvaluation");
            DropForeignKey("Appraisal.EmployeeEvaluationCategory", "AppraisalCategoryCode", "Appraisal.AppraisalCategory");
            DropIndex("Appraisal.EmployeeEvaluationCategory", new[] { "AppraisalCategoryCode" });
            DropIndex("Appraisal.EmployeeEvaluationCategory", new[] { "EmployeeEvaluationCode" });
            // This can only succeed once the EmployeeEvaluationItem migration has been reverted,
            // because that table's foreign key points here.
            DropTable("Appraisal.EmployeeEvaluationCategory");
        }
    }
}
