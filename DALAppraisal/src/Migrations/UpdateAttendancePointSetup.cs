/*
 * Adds a non-nullable double column, PointMissingFingerprintPercentage, to
 * Appraisal.AttendancePointSetup in Up and removes it in Down.
 */
namespace DAL.Appraisal.Migrations
{
    using DALTATOInfrastructureBase;
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateAttendancePointSetup : DbMigration
    {
        public override void Up()
        {
            this.AddColumn("Appraisal.AttendancePointSetup", "PointMissingFingerprintPercentage", c => c.Double(nullable: false));
        }
        
        /// <summary>
        /// Dropping the column discards any values stored in it.
        /// </summary>
        public override void Down()
        {
            this.DropColumn("Appraisal.AttendancePointSetup", "PointMissingFingerprintPercentage");
        }
    }
}
