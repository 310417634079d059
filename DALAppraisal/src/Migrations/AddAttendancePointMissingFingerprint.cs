namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddAttendancePointMissingFingerprint : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddAttendancePointMissingFingerprint));
        
        string IMigrationMetadata.Id
        {
            get { return "202003040933373_AddAttendancePointMissingFingerprint"; }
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
                "Appraisal.AttendancePointMissingFingerprint",
                c => new
                    {
                        AttendancePointMissingFingerprintCode = c.Int(nullable: false, identity: true),
                        AttendancePointSetupCode = c.Int(nullable: false),
                        MaximumCount = c.Int(nullable: false),
                        Percentage = c.Double(nullable: false),
                        Point = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AttendancePointMissingFingerprintCode)
                .ForeignKey("Appraisal.AttendancePointSetup", t => t.AttendancePointSetupCode)
                .Index(t => t.AttendancePointSetupCode);
            
        }
        
        public override void Down()
        {
            DropForeignKey("Appraisal.AttendancePointMissingFingerprint", "AttendancePointSetupCode", "Appraisal.AttendancePointSetup");
            DropIndex("Appraisal.AttendancePointMissingFingerprint", new[] { "AttendancePointSetupCode" });
            DropTable("Appraisal.AttendancePointMissingFingerprint");
        }
    }
}
