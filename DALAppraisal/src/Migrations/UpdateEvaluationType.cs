/*
 * Adds six optional string columns to Appraisal.EvaluationType, one each for location, division,
 * department, section, position and level codes. Downgrading drops them in reverse order.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEvaluationType : DbMigration
    {
        public override void Up()
        {
            // Each column is nullable and limited to 500 characters, so existing rows get null and
            // need no backfill. Any value longer than 500 characters fails on insert or update.
            AddColumn("Appraisal.EvaluationType", "LocationCodes", c => c.String(maxLength: 500));
            AddColumn("Appraisal.EvaluationType", "DivisionCodes", c => c.String(maxLength: 500));
            AddColumn("Appraisal.EvaluationType", "DepartmentCodes", c => c.String(maxLength: 500));
            AddColumn("Appraisal.EvaluationType", "SectionCodes", c => c.String(maxLength: 500));
            AddColumn("Appraisal.EvaluationType", "PositionCodes", c => c.String(maxLength: 500));
            AddColumn("Appraisal.EvaluationType", "LevelCodes", c => c.String(maxLength: 500));
        }
        
        public override void Down()
        {
            // This mirrors Up in reverse, dropping LevelCodes first and LocationCodes last.
            DropColumn("Appraisal.EvaluationType", "LevelCodes");
            DropColumn("Appraisal.EvaluationType", "PositionCodes");
            DropColumn("Appraisal.EvaluationType", "SectionCodes");
            DropColumn("Appraisal.EvaluationType", "DepartmentCodes");
            DropColumn("Appraisal.EvaluationType", "DivisionCodes");
            DropColumn("Appraisal.EvaluationType", "LocationCodes");
        }
    }
}
