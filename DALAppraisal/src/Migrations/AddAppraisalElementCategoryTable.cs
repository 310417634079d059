/*
 * Creates a link table pairing appraisal categories with appraisal elements. Each row is keyed by
 * its own identity column and holds a required foreign key to each side; Down undoes Up in
 * reverse.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddAppraisalElementCategoryTable : DbMigration
    {
        public override void Up()
        {
            // The primary key is only the identity column, so the same category and element pair
            // can be stored twice. Both referenced tables must exist when this runs.
            CreateTable(
                "Appraisal.AppraisalElementCategory",
                c => new
                    {
                        AppraisalElementCategoryCode = c.Int(nullable: false, identity: true),
                        AppraisalCategoryCode = c.Int(nullable: false),
                        AppraisalElementCode = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AppraisalElementCategoryCode)
                .ForeignKey("Appraisal.AppraisalCategory", t => t.AppraisalCategoryCode)
                .ForeignKey("Appraisal.AppraisalElement", t => t.AppraisalElementCode)
                .Index(t => t.AppraisalElementCode)
                .Index(t => t.AppraisalCategoryCode);
            
        }
        
        public override void Down()
        {
            // Steps run in the reverse of Up: constraints first, then indexes, then the table.
            DropForeignKey("Appraisal.AppraisalElementCategory", "AppraisalElementCode", "Appraisal.AppraisalElement");
            DropForeignKey("Appraisal.AppraisalElementCategory", "AppraisalCategoryCode", "Appraisal.AppraisalCategory");
            DropIndex("Appraisal.AppraisalElementCategory", new[] { "AppraisalCategoryCode" });
            DropIndex("Appraisal.AppraisalElementCategory", new[] { "AppraisalElementCode" });
            DropTable("Appraisal.AppraisalElementCategory");
        }
    }
}
