/*
 * Entity Framework migration that adds the Appraisal.AppraisalElementPosition table, where each
 * row holds a name of up to 30 characters for one Appraisal.AppraisalElement row, reached through
 * a required foreign key. Up creates the table, its identity key, the foreign key and an index on
 * that column; Down removes them.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddAppraisalElementPositionTable : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "Appraisal.AppraisalElementPosition",
                c => new
                    {
                        AppraisalElementPositionCode = c.Int(nullable: false, identity: true),
                        AppraisalElementCode = c.Int(nullable: false),
                        AppraisalElementPositionName = c.String(nullable: false, maxLength: 30),
                    })
                .PrimaryKey(t => t.AppraisalElementPositionCode)
                .ForeignKey("Appraisal.AppraisalElement", t => t.AppraisalElementCode)
                .Index(t => t.AppraisalElementCode);
            
        }
        
        public override void Down()
        {
            // Down reverses Up in the opposite order: the constraint first, then the index on its
            // column, then the table itself.
            DropForeignKey("Appraisal.AppraisalElementPosition", "AppraisalElementCode", "Appraisal.AppraisalElement");
            DropIndex("Appraisal.AppraisalElementPosition", new[] { "AppraisalElementCode" });
            DropTable("Appraisal.AppraisalElementPosition");
        }
    }
}
