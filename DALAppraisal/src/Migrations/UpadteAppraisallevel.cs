using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DAL.Appraisal.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpadteAppraisallevel : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpadteAppraisallevel));
        
        string IMigrationMetadata.Id
        {
            get { return "202110260744105_UpadteAppraisallevel"; }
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
            AddColumn("Appraisal.Appraisallevel", "AnnualBonusPercentage", c => c.Double());
            AddColumn("Appraisal.Appraisallevel", "IncentivePercentageForSalary", c => c.Double());
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.Appraisallevel", "AnnualBonusPercentage");
            DropColumn("Appraisal.Appraisallevel", "IncentivePercentageForSalary");
        }
    }
}
