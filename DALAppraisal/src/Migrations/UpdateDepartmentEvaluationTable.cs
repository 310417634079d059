/*
 * Entity Framework 6 migration that adds three nullable audit columns to
 * Appraisal.DepartmentEvaluation, so existing rows need no default values; Down drops them again.
 */
namespace DAL.Appraisal.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateDepartmentEvaluationTable : DbMigration {
        public override void Up() {
            AddColumn("Appraisal.DepartmentEvaluation", "ModifiedBy", c => c.Int());
            AddColumn("Appraisal.DepartmentEvaluation", "ModificationDate", c => c.DateTime());
            AddColumn("Appraisal.DepartmentEvaluation", "ModificationDateHijri", c => c.String(maxLength: 10));
        }
        
        public override void Down() {
            // Columns are dropped in the reverse of the order Up added them.
            DropColumn("Appraisal.DepartmentEvaluation", "ModificationDateHijri");
            DropColumn("Appraisal.DepartmentEvaluation", "ModificationDate");
            DropColumn("Appraisal.DepartmentEvaluation", "ModifiedBy");
        }
    }
}
