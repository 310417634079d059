/*
 * Creates Appraisal.AppraisalCategoryType, a join table that pairs an appraisal category with a
 * category type under its own identity key, and Down drops it.
 */
using System.Data.Entity.Migrations;

namespace DAL.Appraisal.Migrations
{
    public partial class AddAppraisalCategoryTypeTable : DbMigration
    {
        public override void Up()
        {
            // CategoryTypeCode is declared Short to match the smallint key of
            // Appraisal.CategoryType, because a foreign key column must have the same type as the
            // key it references. Each foreign key column also gets its own index.
            CreateTable(
                "Appraisal.AppraisalCategoryType",
                c => new
                    {
                        AppraisalCategoryTypeCode = c.Int(nullable: false, identity: true),
                        AppraisalCategoryCode = c.Int(nullable: false),
                        CategoryTypeCode = c.Short(nullable: false),
                    })
                .PrimaryKey(t => t.AppraisalCategoryTypeCode)
                .ForeignKey("Appraisal.AppraisalCategory", t => t.AppraisalCategoryCode)
                .ForeignKey("Appraisal.CategoryType", t => t.CategoryTypeCode)
                .Index(t => t.AppraisalCategoryCode)
                .Index(t => t.CategoryTypeCode);
        }
        
        public override void Down()
        {
            // Down removes the two foreign keys, then the two indexes, then the table, in the
            // reverse of the order Up added them.
            DropForeignKey("Appraisal.AppraisalCategoryType", "CategoryTypeCode", "Appraisal.CategoryType");
            DropForeignKey("Appraisal.AppraisalCategoryType", "AppraisalCategoryCode", "Appraisal.AppraisalCategory");
            DropIndex("Appraisal.AppraisalCategoryType", new[] { "CategoryTypeCode" });
            DropIndex("Appraisal.AppraisalCategoryType", new[] { "AppraisalCategoryCode" });
            DropTable("Appraisal.AppraisalCategoryType");
        }
    }
}
