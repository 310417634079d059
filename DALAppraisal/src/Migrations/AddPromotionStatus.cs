/*
 * Migration that creates the Appraisal.PromotionStatus table, whose PromotionStatusCode key is
 * later referenced by EvaluationItemPromotionStatus, and drops it on rollback.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddPromotionStatus : DbMigration
    {
        public override void Up()
        {
            // StatusName and StatusDescription are required and capped at 250 characters.
            // CreatedBy and UpdatedOn are the only nullable columns, so every insert must supply
            // CreatedOn and OrderSequence.
            CreateTable(
                "Appraisal.PromotionStatus",
                c => new
                    {
                        PromotionStatusCode = c.Int(nullable: false, identity: true),
                        StatusName = c.String(nullable: false, maxLength: 250),
                        StatusDescription = c.String(nullable: false, maxLength: 250),
                        OrderSequence = c.Int(nullable: false),
                        CreatedOn = c.DateTime(nullable: false),
                        CreatedBy = c.Int(),
                        UpdatedOn = c.DateTime(),
                    })
                .PrimaryKey(t => t.PromotionStatusCode);
            
        }
        
        public override void Down()
        {
            DropTable("Appraisal.PromotionStatus");
        }
    }
}
