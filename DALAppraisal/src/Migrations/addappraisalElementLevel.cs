/*
 * Entity Framework migration that creates the child table Appraisal.AppraisalElementLevel, with a
 * byte mark, an order number and two 500-character description columns per row. It also adds the
 * non-nullable boolean ElementDescriptionByLevel, default false, to Appraisal.AppraisalElement.
 * Down removes the foreign key and index before dropping the column and the table.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addappraisalElementLevel : DbMigration
    {
        public override void Up()
        {
            // The key is an identity column. AppraisalElementCode is a required, indexed foreign
            // key, so one element can own many level rows. Mark is a byte, which limits it to
            // 0–255.
            CreateTable(
                "Appraisal.AppraisalElementLevel",
                c => new
                    {
                        AppraisalElementLevelCode = c.Int(nullable: false, identity: true),
                        AppraisalElementCode = c.Int(nullable: false),
                        OrderLevel = c.Int(nullable: false),
                        Mark = c.Byte(nullable: false),
                        DescriptionEn = c.String(maxLength: 500),
                        DescriptionAr = c.String(maxLength: 500),
                    })
                .PrimaryKey(t => t.AppraisalElementLevelCode)
                .ForeignKey("Appraisal.AppraisalElement", t => t.AppraisalElementCode)
                .Index(t => t.AppraisalElementCode);
            
            AddColumn("Appraisal.AppraisalElement", "ElementDescriptionByLevel", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            // The foreign key and index go before the table drop, which undoes Up in reverse.
            DropForeignKey("Appraisal.AppraisalElementLevel", "AppraisalElementCode", "Appraisal.AppraisalElement");
            DropIndex("Appraisal.AppraisalElementLevel", new[] { "AppraisalElementCode" });
            DropColumn("Appraisal.AppraisalElement", "ElementDescriptionByLevel");
            DropTable("Appraisal.AppraisalElementLevel");
        }
    }
}
