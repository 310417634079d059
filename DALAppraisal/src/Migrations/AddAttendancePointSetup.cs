/*
 * Creates the Appraisal.AttendancePointSetup table and its child table
 * Appraisal.AttendancePointVacation, where each child row links to one setup row through
 * AttendancePointSetupCode. Up creates the parent before the child because the child's foreign key
 * points at it. Down drops them in the opposite order. AddAttendancePointPenalty adds another
 * child of the same setup table, so it must be reverted before this Down can drop that table.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddAttendancePointSetup : DbMigration
    {
        public override void Up()
        {
            // The parent table uses an identity key, and its name columns are required and capped
            // at 150 characters. ModifiedUser, ModifiedDate and UpdatedBy allow null.
            CreateTable(
                "Appraisal.AttendancePointSetup",
                c => new
                    {
                        AttendancePointSetupCode = c.Int(nullable: false, identity: true),
                        ShortName = c.String(nullable: false, maxLength: 150),
                        Name = c.String(nullable: false, maxLength: 150),
                        HaveSchedule = c.Boolean(nullable: false),
                        IsInactive = c.Int(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedUser = c.String(nullable: false, maxLength: 10),
                        ModifiedUser = c.Int(),
                        ModifiedDate = c.DateTime(),
                        UpdatedBy = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => t.AttendancePointSetupCode);
            
            // The vacation table has the same shape as the penalty table: a foreign key without
            // cascade delete, plus an index on that column.
            CreateTable(
                "Appraisal.AttendancePointVacation",
                c => new
                    {
                        AttendancePointVacationCode = c.Int(nullable: false, identity: true),
                        AttendancePointSetupCode = c.Int(nullable: false),
                        TimeValue1 = c.Int(nullable: false),
                        PointValue = c.Double(nullable: false),
                        LevelNo = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AttendancePointVacationCode)
                .ForeignKey("Appraisal.AttendancePointSetup", t => t.AttendancePointSetupCode)
                .Index(t => t.AttendancePointSetupCode);
            
        }
        
        public override void Down()
        {
            // The vacation table goes first, with its constraint and index. AttendancePointSetup
            // is dropped last, once nothing created here still references it.
            DropForeignKey("Appraisal.AttendancePointVacation", "AttendancePointSetupCode", "Appraisal.AttendancePointSetup");
            DropIndex("Appraisal.AttendancePointVacation", new[] { "AttendancePointSetupCode" });
            DropTable("Appraisal.AttendancePointVacation");
            DropTable("Appraisal.AttendancePointSetup");
        }
    }
}
