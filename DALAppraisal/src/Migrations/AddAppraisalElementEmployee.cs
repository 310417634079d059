namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddAppraisalElementEmployee : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddAppraisalElementEmployee));
        
        string IMigrationMetadata.Id
        {
            get { return "202102161014390_AddAppraisalElementEmployee"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "Appraisal.AppraisalElementEmployee",
                c => new
                    {
                        AppraisalElementEmployeeCode = c.Int(nullable: false, identity: true),
                        EmployeeID = c.Int(nullable: false),
                        AppraisalElementCode = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AppraisalElementEmployeeCode)
                .ForeignKey("Appraisal.AppraisalElement", t => t.AppraisalElementCode)
                .Index(t => t.AppraisalElementCode);
            
            AddColumn("Appraisal.AppraisalElement", "DependOnEmployee", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropForeignKey("Appraisal.AppraisalElementEmployee", "AppraisalElementCode", "Appraisal.AppraisalElement");
            DropIndex("Appraisal.AppraisalElementEmployee", new[] { "AppraisalElementCode" });
            DropColumn("Appraisal.AppraisalElement", "DependOnEmployee");
            DropTable("Appraisal.AppraisalElementEmployee");
        }
    }
}
