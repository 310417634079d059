namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddPointSetupPercentage : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddPointSetupPercentage));
        
        string IMigrationMetadata.Id
        {
            get { return "202003041058553_AddPointSetupPercentage"; }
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
            AddColumn("Appraisal.AttendancePointSetup", "PointVacationPercentage", c => c.Double(nullable: false));
            AddColumn("Appraisal.AttendancePointSetup", "PointPenaltyPercentage", c => c.Double(nullable: false));
            AddColumn("Appraisal.AttendancePointSetup", "PointTimePermissionPercentage", c => c.Double(nullable: false));
            AddColumn("Appraisal.AttendancePointSetup", "PointShortPercentage", c => c.Double(nullable: false));
            AddColumn("Appraisal.AttendancePointSetup", "PointLatePercentage", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.AttendancePointSetup", "PointLatePercentage");
            DropColumn("Appraisal.AttendancePointSetup", "PointShortPercentage");
            DropColumn("Appraisal.AttendancePointSetup", "PointTimePermissionPercentage");
            DropColumn("Appraisal.AttendancePointSetup", "PointPenaltyPercentage");
            DropColumn("Appraisal.AttendancePointSetup", "PointVacationPercentage");
        }
    }
}
