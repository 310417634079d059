/*
 * Creates a table that ties an evaluation type to an appraisal category and an appraisal element,
 * with a foreign key and an index on each of the three code columns. Down undoes this in reverse:
 * foreign keys first, then indexes, then the table itself.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class EvaluationTypeCategoryElements : DbMigration
    {
        public override void Up()
        {
            // The row key is an identity column, and the three reference columns are non-nullable,
            // so every row must point at an existing evaluation type, category and element. No
            // unique index is declared, so the same triple can be stored more than once.
            CreateTable(
                "Appraisal.EvaluationTypeCategoryElements",
                c => new
                    {
                        EvaluationTypeCategoryElementCode = c.Int(nullable: false, identity: true),
                        EvaluationTypeCode = c.Int(nullable: false),
                        AppraisalCategoryCode = c.Int(nullable: false),
                        AppraisalElementCode = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EvaluationTypeCategoryElementCode)
                .ForeignKey("Appraisal.AppraisalCategory", t => t.AppraisalCategoryCode)
                .ForeignKey("Appraisal.AppraisalElement", t => t.AppraisalElementCode)
                .ForeignKey("Appraisal.EvaluationType", t => t.EvaluationTypeCode)
                .Index(t => t.AppraisalCategoryCode)
                .Index(t => t.EvaluationTypeCode)
                .Index(t => t.AppraisalElementCode);
            
        }
        
        public override void Down()
        {
            DropForeignKey("Appraisal.EvaluationTypeCategoryElements", "EvaluationTypeCode", "Appraisal.EvaluationType");
            DropForeignKey("Appraisal.EvaluationTypeCategoryElements", "AppraisalElementCode", "Appraisal.AppraisalElement");
            DropForeignKey("Appraisal.EvaluationTypeCategoryElements", "AppraisalCategoryCode", "Appraisal.AppraisalCategory");
            DropIndex("Appraisal.EvaluationTypeCategoryElements", new[] { "AppraisalElementCode" });
            DropIndex("Appraisal.EvaluationTypeCategoryElements", new[] { "EvaluationTypeCode" });
            DropIndex("Appraisal.EvaluationTypeCategoryElements", new[] { "AppraisalCategoryCode" });
            DropTable("Appraisal.EvaluationTypeCategoryElements");
        }
    }
}
