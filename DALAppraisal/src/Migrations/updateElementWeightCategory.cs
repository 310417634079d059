using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DAL.Appraisal.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class updateElementWeightCategory : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(updateElementWeightCategory));
        
        string IMigrationMetadata.Id
        {
            get { return "202110261005460_updateElementWeightCategory"; }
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
            AddColumn("Appraisal.AppraisalElementCategory", "ElementWeight", c => c.Double());
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.AppraisalElementCategory", "ElementWeight");
        }
    }
}
