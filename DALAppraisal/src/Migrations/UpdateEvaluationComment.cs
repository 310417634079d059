using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
        
namespace DAL.Appraisal.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpdateEvaluationComment : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateEvaluationComment));
        
        string IMigrationMetadata.Id
        {
            get { return "202002200653454_UpdateEvaluationComment"; }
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
            AddColumn("Appraisal.EvaluationItemComment", "IsShowForEmployee", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationItemComment", "IsShowForEmployee", removedAnnotations: new Dictionary<string, object>
            {
                { "Default", "0" },
            });
        }
    }
}
