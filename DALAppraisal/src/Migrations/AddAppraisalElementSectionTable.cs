/*
 * Creates a table linking each appraisal element to a section code. Down removes the foreign key,
 * the index and then the table.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddAppraisalElementSectionTable : DbMigration
    {
        public override void Up()
        {
            // Only the element column is constrained and indexed. AppraisalSectionCode is a
            // required string of at most six characters with no foreign key, so the database does
            // not check it against another table.
            CreateTable(
                "Appraisal.AppraisalElementSection",
                c => new
                    {
                        AppraisalElementSectionCode = c.Int(nullable: false, identity: true),
                        AppraisalElementCode = c.Int(nullable: false),
                        AppraisalSectionCode = c.String(nullable: false, maxLength: 6),
                    })
                .PrimaryKey(t => t.AppraisalElementSectionCode)
                .ForeignKey("Appraisal.AppraisalElement", t => t.AppraisalElementCode)
                .Index(t => t.AppraisalElementCode);
            
        }
        
        public override void Down()
        {
            DropForeignKey("Appraisal.AppraisalElementSection", "AppraisalElementCode", "Appraisal.AppraisalElement");
            DropIndex("Appraisal.AppraisalElementSection", new[] { "AppraisalElementCode" });
            DropTable("Appraisal.AppraisalElementSection");
        }
    }
}
