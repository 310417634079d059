/*
 * Adds the Appraisal.AttendancePointPenalty table, where each row belongs to one
 * Appraisal.AttendancePointSetup row. Up needs the setup table to exist already.
 * AddAttendancePointSetup creates it, and its Id sorts earlier, so it is applied first.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddAttendancePointPenalty : DbMigration
    {
        public override void Up()
        {
            // The foreign key is made without cascade delete, so a setup row that still has
            // penalty rows cannot be deleted. The index covers lookups by setup.
            CreateTable(
                "Appraisal.AttendancePointPenalty",
                c => new
                    {
                        AttendancePointPenaltyCode = c.Int(nullable: false, identity: true),
                        AttendancePointSetupCode = c.Int(nullable: false),
                        TimeValue1 = c.Int(nullable: false),
                        PointValue = c.Double(nullable: false),
                        LevelNo = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AttendancePointPenaltyCode)
                .ForeignKey("Appraisal.AttendancePointSetup", t => t.AttendancePointSetupCode)
                .Index(t => t.AttendancePointSetupCode);
            
        }
        
        public override void Down()
        {
            // Down runs in the reverse order of Up, so the constraint is removed before its index
            // and table.
            DropForeignKey("Appraisal.AttendancePointPenalty", "AttendancePointSetupCode", "Appraisal.AttendancePointSetup");
            DropIndex("Appraisal.AttendancePointPenalty", new[] { "AttendancePointSetupCode" });
            DropTable("Appraisal.AttendancePointPenalty");
        }
    }
}
