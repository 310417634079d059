/*
 * Entity Framework 6 migration that creates a link table joining department evaluation rows to
 * appraisal category rows, with an IsSelected flag for each pair; Up builds the table, its keys
 * and indexes, and Down removes them.
 */
namespace DAL.Appraisal.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDepartmentEvaluationCategoryTable : DbMigration {
        public override void Up() {
            // The key column is an identity, so the database assigns its values; both foreign key
            // columns are non-nullable, so every row must point at an existing evaluation and
            // category, and each has its own index.
            CreateTable(
                "Appraisal.DepartmentEvaluationCategory",
                c => new {
                    DepartmentEvaluationCategoryCode = c.Int(nullable: false, identity: true),
                    DepartmentEvaluationCode = c.Int(nullable: false),
                    AppraisalCategoryCode = c.Int(nullable: false),
                    IsSelected = c.Boolean(nullable: false),
                })
                .PrimaryKey(t => t.DepartmentEvaluationCategoryCode)
                .ForeignKey("Appraisal.AppraisalCategory", t => t.AppraisalCategoryCode)
                .ForeignKey("Appraisal.DepartmentEvaluation", t => t.DepartmentEvaluationCode)
                .Index(t => t.DepartmentEvaluationCode)
                .Index(t => t.AppraisalCategoryCode);
            
        }
        
        public override void Down() {
            // Constraints and indexes are removed before DropTable, reversing the order in which
            // Up created them.
            DropForeignKey("Appraisal.DepartmentEvaluationCategory", "DepartmentEvaluationCode", "Appraisal.DepartmentEvaluation");
            DropForeignKey("Appraisal.DepartmentEvaluationCategory", "AppraisalCategoryCode", "Appraisal.AppraisalCategory");
            DropIndex("Appraisal.DepartmentEvaluationCategory", new[] { "AppraisalCategoryCode" });
            DropIndex("Appraisal.DepartmentEvaluationCategory", new[] { "DepartmentEvaluationCode" });
            DropTable("Appraisal.DepartmentEvaluationCategory");
        }
    }
}
