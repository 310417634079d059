namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddAttendancePointShortAndLate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddAttendancePointShortAndLate));
        
        string IMigrationMetadata.Id
        {
            get { return "202003041017546_AddAttendancePointShortAndLate"; }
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
                "Appraisal.AttendancePointShortAndLate",
                c => new
                    {
                        AttendancePointShortAndLateCode = c.Int(nullable: false, identity: true),
                        AttendancePointSetupCode = c.Int(nullable: false),
                        UsedDurationMinute = c.Int(nullable: false),
                        MaximumDurationMinute = c.Int(nullable: false),
                        MaximumCount = c.Int(nullable: false),
                        Percentage = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.AttendancePointShortAndLateCode)
                .ForeignKey("Appraisal.AttendancePointSetup", t => t.AttendancePointSetupCode)
                .Index(t => t.AttendancePointSetupCode);
            
        }
        
        public override void Down()
        {
            DropForeignKey("Appraisal.AttendancePointShortAndLate", "AttendancePointSetupCode", "Appraisal.AttendancePointSetup");
            DropIndex("Appraisal.AttendancePointShortAndLate", new[] { "AttendancePointSetupCode" });
            DropTable("Appraisal.AttendancePointShortAndLate");
        }
    }
}
