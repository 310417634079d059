/*
 * Widens both required name columns of the appraisal element table from 150 to 500 characters.
 * Down narrows them back to 150.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;

    public partial class UpdateLengthAppraisalElement : DbMigration
    {
        public override void Up()
        {
            AlterColumn("Appraisal.AppraisalElement", "Arabic_Name", c => c.String(nullable: false, maxLength: 500));
            AlterColumn("Appraisal.AppraisalElement", "Name", c => c.String(nullable: false, maxLength: 500));
        }

        public override void Down()
        {
            // SQL Server rejects this narrowing if any stored name is longer than 150 characters,
            // because ALTER COLUMN does not truncate data.
            AlterColumn("Appraisal.AppraisalElement", "Name", c => c.String(nullable: false, maxLength: 150));
            AlterColumn("Appraisal.AppraisalElement", "Arabic_Name", c => c.String(nullable: false, maxLength: 150));
        }
    }
}
