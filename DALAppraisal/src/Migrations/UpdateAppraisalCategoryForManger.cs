namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpdateAppraisalCategoryForManger : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateAppraisalCategoryForManger));
        
        string IMigrationMetadata.Id
        {
            get { return "202102210756567_UpdateAppraisalCategoryForManger"; }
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
            AddColumn("Appraisal.AppraisalCategory", "ForManagers", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("Appraisal.AppraisalCategory", "MinElementsCount", c => c.Int());
            AddColumn("Appraisal.AppraisalCategory", "MaxElementsCount", c => c.Int());
            AddColumn("Appraisal.AppraisalCategory", "MaxTargetValueElement", c => c.Double());
            AddColumn("Appraisal.AppraisalCategory", "MinTargetValueElement", c => c.Double());
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.AppraisalCategory", "MinTargetValueElement");
            DropColumn("Appraisal.AppraisalCategory", "MaxTargetValueElement");
            DropColumn("Appraisal.AppraisalCategory", "MaxElementsCount");
            DropColumn("Appraisal.AppraisalCategory", "MinElementsCount");
            DropColumn("Appraisal.AppraisalCategory", "ForManagers");
        }
    }
}
