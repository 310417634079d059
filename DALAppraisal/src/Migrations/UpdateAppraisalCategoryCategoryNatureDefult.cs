namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpdateAppraisalCategoryCategoryNatureDefult : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateAppraisalCategoryCategoryNatureDefult));
        
        string IMigrationMetadata.Id
        {
            get { return "202102160952411_UpdateAppraisalCategoryCategoryNatureDefult"; }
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
            AlterColumn("Appraisal.AppraisalCategory", "CategoryNature", c => c.Byte(nullable: false, defaultValue: 0));
        }
        
        public override void Down()
        {
            AlterColumn("Appraisal.AppraisalCategory", "CategoryNature", c => c.Byte(nullable: false, defaultValue: 1));
        }
    }
}
