/*
 * Creates the Appraisal.SectionRelationship table, where each row pairs a parent and a child
 * section code of up to six characters under one Appraisal.DepartmentRelationship row; Down
 * removes it again.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddSectionRelationship : DbMigration
    {
        public override void Up()
        {
            // The database generates the identity key, and only DepartmentRelationshipCode gets a
            // foreign key and index, so neither section code string is checked against another
            // table.
            CreateTable(
                "Appraisal.SectionRelationship",
                c => new
                    {
                        SectionRelationshipCode = c.Int(nullable: false, identity: true),
                        DepartmentRelationshipCode = c.Int(nullable: false),
                        ParentSectionCode = c.String(nullable: false, maxLength: 6),
                        ChildrenSectionCode = c.String(nullable: false, maxLength: 6),
                    })
                .PrimaryKey(t => t.SectionRelationshipCode)
                .ForeignKey("Appraisal.DepartmentRelationship", t => t.DepartmentRelationshipCode)
                .Index(t => t.DepartmentRelationshipCode);
            
        }
        
        public override void Down()
        {
            // The foreign key and index are removed before the table, reversing the order in which
            // Up built them.
            DropForeignKey("Appraisal.SectionRelationship", "DepartmentRelationshipCode", "Appraisal.DepartmentRelationship");
            DropIndex("Appraisal.SectionRelationship", new[] { "DepartmentRelationshipCode" });
            DropTable("Appraisal.SectionRelationship");
        }
    }
}
