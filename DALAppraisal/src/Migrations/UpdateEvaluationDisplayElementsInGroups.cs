using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
        
namespace DAL.Appraisal.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpdateEvaluationDisplayElementsInGroups : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateEvaluationDisplayElementsInGroups));
        
        string IMigrationMetadata.Id
        {
            get { return "202002130931026_UpdateEvaluationDisplayElementsInGroups"; }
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
            AddColumn("Appraisal.EvaluationType", "DisplayElementsInGroups", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationType", "DisplayElementsInGroups", removedAnnotations: new Dictionary<string, object>
            {
                { "Default", "0" },
            });
        }
    }
}
