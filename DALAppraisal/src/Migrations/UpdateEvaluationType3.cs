using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DAL.Appraisal.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpdateEvaluationType3 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateEvaluationType3));
        
        string IMigrationMetadata.Id
        {
            get { return "202110030813100_UpdateEvaluationType3"; }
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
            AddColumn("Appraisal.EvaluationType", "IsCurveCode", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationType", "IsCurveCode");
        }
    }
}
