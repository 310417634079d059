/*
 * Code-first migration that creates the Appraisal.EvaluationItemPromotionStatus table and removes
 * it again. Up builds the table with an identity key and two indexed foreign keys. Down undoes
 * those steps in reverse order.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddEvaluationItemPromotion : DbMigration
    {
        public override void Up()
        {
            // The foreign keys point at Appraisal.EmployeeEvaluationCategory and
            // Appraisal.PromotionStatus, so both tables must already exist when Up runs.
            // EmployeeCode and EvaluatedByEmpCode are plain integers with no constraint.
            CreateTable(
                "Appraisal.EvaluationItemPromotionStatus",
                c => new
                    {
                        EvaluationItemPromotionStatusCode = c.Int(nullable: false, identity: true),
                        EmployeeCode = c.Int(nullable: false),
                        EmployeeEvaluationCategoryCode = c.Int(nullable: false),
                        EvaluatedByEmpCode = c.Int(nullable: false),
                        PromotionStatusCode = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EvaluationItemPromotionStatusCode)
                .ForeignKey("Appraisal.EmployeeEvaluationCategory", t => t.EmployeeEvaluationCategoryCode)
                .ForeignKey("Appraisal.PromotionStatus", t => t.PromotionStatusCode)
                .Index(t => t.EmployeeEvaluationCategoryCode)
                .Index(t => t.PromotionStatusCode);
            
        }
        
        public override void Down()
        {
            // Constraints and indexes are dropped before the table, so nothing still refers to its
            // columns when DropTable runs.
            DropForeignKey("Appraisal.EvaluationItemPromotionStatus", "PromotionStatusCode", "Appraisal.PromotionStatus");
            DropForeignKey("Appraisal.EvaluationItemPromotionStatus", "EmployeeEvaluationCategoryCode", "Appraisal.EmployeeEvaluationCategory");
            DropIndex("Appraisal.EvaluationItemPromotionStatus", new[] { "PromotionStatusCode" });
            DropIndex("Appraisal.EvaluationItemPromotionStatus", new[] { "EmployeeEvaluationCategoryCode" });
            DropTable("Appraisal.EvaluationItemPromotionStatus");
        }
    }
}
