/*
 * Migration that removes the foreign key and index on
 * Appraisal.EmployeeEvaluation.PromotionStatus_PromotionStatusCode and leaves the column itself in
 * place. Down restores both.
 */
namespace DAL.Appraisal.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RemovePromotionStatusCodeEmployeeEvaluationVerbose : DbMigration
    {
        public override void Up()
        {
            // The foreign key is dropped before its index, and Down rebuilds them in the opposite
            // order.
            DropForeignKey("Appraisal.EmployeeEvaluation", "PromotionStatus_PromotionStatusCode", "Appraisal.PromotionStatus");
            DropIndex("Appraisal.EmployeeEvaluation", new[] { "PromotionStatus_PromotionStatusCode" });
        }
        
        public override void Down()
        {
            CreateIndex("Appraisal.EmployeeEvaluation", "PromotionStatus_PromotionStatusCode");
            AddForeignKey("Appraisal.EmployeeEvaluation", "PromotionStatus_PromotionStatusCode", "Appraisal.PromotionStatus", "PromotionStatusCode");
        }
    }
}
