/*
 * Adds a nullable text column TrainingNote to Appraisal.EvaluationItemComment, so existing rows
 * get no note; Down drops it along with any stored notes.
 */
namespace DAL.Appraisal.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTrainingNotes : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.EvaluationItemComment", "TrainingNote", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("Appraisal.EvaluationItemComment", "TrainingNote");
        }
    }
}
