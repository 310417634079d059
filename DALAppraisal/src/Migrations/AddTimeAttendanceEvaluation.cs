/*
 * Creates the Appraisal.TimeAttendanceEvaluation table when the migration is applied and drops it
 * when the migration is rolled back, as one Entity Framework 6 code-based migration. The framework
 * calls Up to move the schema forward and Down to undo it. The designer half of this partial class
 * supplies the migration id and the target model snapshot that place it among the other
 * migrations.
 */
namespace DAL.Appraisal.Migrations
{
    using DALTATOInfrastructureBase;
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTimeAttendanceEvaluation : DbMigration
    {
        /// <summary>
        /// Builds the whole table in one step with an auto-incrementing integer key. This migration
        /// declares no foreign keys, indexes or seed rows.
        /// </summary>
        public override void Up()
        {
            // Every column except Notes, UnpaidLeaveOvertimeDays and
            // HandlingViolatingHRRegulationPoint is NOT NULL, so inserts must supply a value for
            // each of the others. Those three are nullable strings capped at 50 characters. The
            // DateTime columns use precision 0, which drops fractional seconds.
            this.CreateTable(
                "Appraisal.TimeAttendanceEvaluation",
                c => new
                    {
                        TimeAttendanceEvaluationCode = c.Int(nullable: false, identity: true),
                        OrganizationCode = c.Int(nullable: false),
                        HRPersonnelCode = c.Int(nullable: false),
                        AppraiserHRPersonnelCode = c.Int(nullable: false),
                        RequestCycleCode = c.Int(nullable: false),
                        ActualWorkDays = c.Double(nullable: false),
                        DeficiencyDays = c.Double(nullable: false),
                        WorkDeficiencyPercentage = c.Double(nullable: false),
                        IsMaternityOrSickness = c.Boolean(nullable: false),
                        HasMaternityOrSickness = c.Boolean(nullable: false),
                        ExcusedAbsentDays = c.Int(nullable: false),
                        PaidLeaveDays = c.Int(nullable: false),
                        UnExcusedAbsentDays = c.Int(nullable: false),
                        UnExcusedAbsentPercentage = c.Double(nullable: false),
                        NumberOfPaidLeaveForSickness = c.Int(nullable: false),
                        BusinessTripDays = c.DateTime(nullable: false, precision: 0),
                        Notes = c.String(maxLength: 50),
                        PaidLeaveOvertimeDays = c.Int(nullable: false),
                        UnpaidLeaveDays = c.DateTime(nullable: false, precision: 0),
                        UnpaidLeaveOvertimeDays = c.String(maxLength: 50),
                        MealAllowancePercentage = c.Int(nullable: false),
                        TransportationCostPercentage = c.Int(nullable: false),
                        FaceToFacePaymentPercentage = c.Int(nullable: false),
                        AbsentPaymentPercentage = c.Int(nullable: false),
                        BPercentage = c.Int(nullable: false),
                        InactiveNotificationAttendancePoint = c.Int(nullable: false),
                        AttendancePoint = c.Int(nullable: false),
                        HandlingOverdueNotificationPoint = c.Int(nullable: false),
                        HandlingViolatingHRRegulationPoint = c.String(maxLength: 50),
                        TimeAttendancePoint = c.Int(nullable: false),
                        DateSchedule = c.DateTime(nullable: false, precision: 0),
                        TotalPoint = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TimeAttendanceEvaluationCode);
            
        }
        
        /// <summary>
        /// Reverses Up by dropping the table, which deletes every stored evaluation row with it.
        /// </summary>
        public override void Down()
        {
            this.DropTable("Appraisal.TimeAttendanceEvaluation");
        }
    }
}
