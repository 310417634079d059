/*
 * Maps notification evaluation stages to the Appraisal schema, with both names required and an
 * IsSendToHr flag that carries a Default annotation.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
	public class NotifEvaluationStageConfiguration : EntityTypeConfiguration<NotifEvaluationStage>
	{
		public NotifEvaluationStageConfiguration()
		{
			ToTable("NotifEvaluationStage", "Appraisal");
			HasKey(b => b.NotifEvaluationStageCode);
		

			Property(b => b.NotifEvaluationStageCode).IsRequired();		
			// Both the Arabic name and the default name are required and capped at 150 characters.
			Property(b => b.Arabic_Name).IsRequired().HasMaxLength(150);
			Property(b => b.Name).IsRequired().HasMaxLength(150);
			// The Default annotation with value 0 is model metadata only; the column itself is
			// just NOT NULL here.
			Property(b => b.IsSendToHr).IsRequired().HasColumnAnnotation("Default", 0);
		}
	}
}
