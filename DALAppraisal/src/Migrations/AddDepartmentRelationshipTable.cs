/*
 * Entity Framework migration that creates the Appraisal.DepartmentRelationship table in Up and
 * drops it in Down, so the two methods mirror each other when this step is applied or reverted.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDepartmentRelationshipTable : DbMigration
    {
        public override void Up()
        {
            // Every column is non-nullable and the key is an identity, so inserts must supply
            // department names of at most 4 characters and UpdatedBy of at most 10.
            CreateTable(
                "Appraisal.DepartmentRelationship",
                c => new
                    {
                        DepartmentRelationshipCode = c.Int(nullable: false, identity: true),
                        RelatedDepartmentCode = c.Int(nullable: false),
                        DepartmentName = c.String(nullable: false, maxLength: 4),
                        ParentDepartmentCode = c.Int(nullable: false),
                        ParentDepartmentName = c.String(nullable: false, maxLength: 4),
                        CompanyCode = c.Int(nullable: false),
                        LastUpdateTime = c.DateTime(nullable: false),
                        UpdatedBy = c.String(nullable: false, maxLength: 10),
                    })
                .PrimaryKey(t => t.DepartmentRelationshipCode);
            
        }
        
        public override void Down()
        {
            // Reverting discards any rows stored since Up ran.
            DropTable("Appraisal.DepartmentRelationship");
        }
    }
}
