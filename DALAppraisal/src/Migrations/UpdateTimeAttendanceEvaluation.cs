/*
 * Widens Notes on Appraisal.TimeAttendanceEvaluation from 50 to 250 characters, and Down narrows
 * it back.
 */
namespace DAL.Appraisal.Migrations
{
    using DALTATOInfrastructureBase;
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateTimeAttendanceEvaluation : DbMigration
    {
        public override void Up()
        {
            this.AlterColumn("Appraisal.TimeAttendanceEvaluation", "Notes", c => c.String(maxLength: 250));
        }
        
        public override void Down()
        {
            // If any stored note is longer than 50 characters, this narrowing can fail or cut the
            // data.
            this.AlterColumn("Appraisal.TimeAttendanceEvaluation", "Notes", c => c.String(maxLength: 50));
        }
    }
}
