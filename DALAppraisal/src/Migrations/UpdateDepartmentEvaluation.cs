using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DAL.Appraisal.Migrations
{
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class UpdateDepartmentEvaluation : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateDepartmentEvaluation));

		string IMigrationMetadata.Id
		{
			get
			{
				return "202103031346435_UpdateDepartmentEvaluation";
			}
		}

		string IMigrationMetadata.Source
		{
			get
			{
				return null;
			}
		}

		string IMigrationMetadata.Target
		{
			get
			{
				return this.Resources.GetString("Target");
			}
		}

		public UpdateDepartmentEvaluation()
		{
		}

		public override void Up()
		{
			base.AddColumn("Appraisal.DepartmentEvaluation", "EvaluationPeriodCode", (ColumnBuilder c) => c.Int(new bool?(false), false, null, null, null, null, null));
			base.AddColumn("Appraisal.DepartmentEvaluation", "SectionCode", (ColumnBuilder c) => c.String(null, null, null, null, null, null, null, null, null));
			base.AddColumn("Appraisal.DepartmentEvaluation", "PositionCode", (ColumnBuilder c) => c.String(null, null, null, null, null, null, null, null, null));
		}

		public override void Down()
		{
			base.DropColumn("Appraisal.DepartmentEvaluation", "PositionCode");
			base.DropColumn("Appraisal.DepartmentEvaluation", "SectionCode");
			base.DropColumn("Appraisal.DepartmentEvaluation", "EvaluationPeriodCode");
		}
	}
}
