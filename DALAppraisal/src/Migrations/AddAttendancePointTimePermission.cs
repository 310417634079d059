namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddAttendancePointTimePermission : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddAttendancePointTimePermission));
        
        string IMigrationMetadata.Id
        {
            get { return "202003040902232_AddAttendancePointTimePermission"; }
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
                "Appraisal.AttendancePointTimePermission",
                c => new
                    {
                        AttendancePointTimePermissionCode = c.Int(nullable: false, identity: true),
                        AttendancePointSetupCode = c.Int(nullable: false),
                        MaximumDurationMinute = c.Int(nullable: false),
                        Percentage = c.Double(nullable: false),
                        Point = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AttendancePointTimePermissionCode)
                .ForeignKey("Appraisal.AttendancePointSetup", t => t.AttendancePointSetupCode)
                .Index(t => t.AttendancePointSetupCode);
            
        }
        
        public override void Down()
        {
            DropForeignKey("Appraisal.AttendancePointTimePermission", "AttendancePointSetupCode", "Appraisal.AttendancePointSetup");
            DropIndex("Appraisal.AttendancePointTimePermission", new[] { "AttendancePointSetupCode" });
            DropTable("Appraisal.AttendancePointTimePermission");
        }
    }
}
