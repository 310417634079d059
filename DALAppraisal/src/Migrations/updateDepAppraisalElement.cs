using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DAL.Appraisal.Migrations
{
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class updateDepAppraisalElement : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new ResourceManager(typeof(updateDepAppraisalElement));

		string IMigrationMetadata.Id
		{
			get
			{
				return "202103071359257_updateDepAppraisalElement";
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

		public updateDepAppraisalElement()
		{
		}

		public override void Up()
		{
			base.AddColumn("Appraisal.DepartmentAppraisalElement", "EvaluationTypeCode", (ColumnBuilder c) => c.Int(new bool?(false), false, null, null, null, null, null));
			base.AddColumn("Appraisal.DepartmentAppraisalElement", "EvaluationPeriodCode", (ColumnBuilder c) => c.Int(new bool?(false), false, null, null, null, null, null));
		}

		public override void Down()
		{
			base.DropColumn("Appraisal.DepartmentAppraisalElement", "EvaluationPeriodCode");
			base.DropColumn("Appraisal.DepartmentAppraisalElement", "EvaluationTypeCode");
		}
	}
}
