/*
 * Entity Framework migration that adds audit columns to Appraisal.DepartmentAppraisalElement,
 * recording who created and last modified a row and when. Each date is kept both as a DateTime and
 * as a Hijri string of up to 10 characters. Up adds the columns, and Down drops them in reverse
 * order.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateDepartmentAppraisalElementTable : DbMigration
    {
        public override void Up()
        {
            // The three creation columns are non-nullable, so rows already in the table must
            // receive some value when the columns are added.
            AddColumn("Appraisal.DepartmentAppraisalElement", "CreatedBy", c => c.Int(nullable: false));
            AddColumn("Appraisal.DepartmentAppraisalElement", "CreationDate", c => c.DateTime(nullable: false));
            AddColumn("Appraisal.DepartmentAppraisalElement", "CreationDateHijri", c => c.String(nullable: false, maxLength: 10));
            // The three modification columns are nullable, so a row can exist without any
            // modification data.
            AddColumn("Appraisal.DepartmentAppraisalElement", "ModifiedBy", c => c.Int());
            AddColumn("Appraisal.DepartmentAppraisalElement", "ModificationDate", c => c.DateTime());
            AddColumn("Appraisal.DepartmentAppraisalElement", "ModificationDateHijri", c => c.String(maxLength: 10));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of the order Up added them.
            DropColumn("Appraisal.DepartmentAppraisalElement", "ModificationDateHijri");
            DropColumn("Appraisal.DepartmentAppraisalElement", "ModificationDate");
            DropColumn("Appraisal.DepartmentAppraisalElement", "ModifiedBy");
            DropColumn("Appraisal.DepartmentAppraisalElement", "CreationDateHijri");
            DropColumn("Appraisal.DepartmentAppraisalElement", "CreationDate");
            DropColumn("Appraisal.DepartmentAppraisalElement", "CreatedBy");
        }
    }
}
