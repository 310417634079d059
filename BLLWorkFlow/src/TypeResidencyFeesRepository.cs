/*
 * Maintains residence-fee rows in WorkFlowEntities through one context owned by each instance,
 * mapping with AutoMapper. Updates are done in batches through Edit(List), while the single-model
 * Edit required by IRepository throws. Writes record the SaveChanges count in the inherited
 * OperationResult.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Base;
using BLL.Base.Constants;
using AutoMapper;
using DAL.WorkFlow;
using Models.WorkFlow;
using Models.Base;
using DALTATOArchitectureBase.ExtensionMethods;

#endregion Using Directives

namespace BLL.WorkFlow
{
	public class TypeResidencyFeesRepository : BaseRepository, IRepository<TypeResidencyFeesModel, int>, IDisposable
	{
		private bool _disposed;
		private readonly WorkFlowEntities _dbContext;

		public TypeResidencyFeesRepository(string connectionString, Languages language)
			: base(connectionString, language)
		{
			this._dbContext = new WorkFlowEntities(connectionString);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this._disposed)
			{
				if (disposing)
				{
					this._dbContext.Dispose();
				}
			}
			this._disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public List<TypeResidencyFeesModel> GetAll()
		{
			return Mapper.Map<List<WF_TypeResidencyFees>, List<TypeResidencyFeesModel>>(this._dbContext.WF_TypeResidencyFees.ToList());
		}

		public TypeResidencyFeesModel GetById(int id)
		{
			return Mapper.Map<WF_TypeResidencyFees, TypeResidencyFeesModel>(this._dbContext.WF_TypeResidencyFees.Single(p => p.TypeResidencyFeeCode == id));
		}

		public int Add(TypeResidencyFeesModel model)
		{
			var typeResidencyFees = Mapper.Map<TypeResidencyFeesModel, WF_TypeResidencyFees>(model);

			this._dbContext.WF_TypeResidencyFees.Add(typeResidencyFees);

			this.OperationResult = this._dbContext.SaveChanges();
			return typeResidencyFees.TypeResidencyFeeCode;
		}

		/// <summary>
		/// Each item is looked up, overwritten and saved on its own, so items saved before a
		/// failing one stay saved, and OperationResult ends holding only the last save's count.
		/// </summary>
		public void Edit(List<TypeResidencyFeesModel> typeResidencyFeesList)
		{
			foreach (var typeResidencyFees in typeResidencyFeesList)
			{
				// Single throws if a code in the list does not exist, stopping the loop at that
				// item.
				var destination = this._dbContext.WF_TypeResidencyFees.Single(p => p.TypeResidencyFeeCode == typeResidencyFees.TypeResidencyFeeCode);
				this._dbContext.Entry(destination).CurrentValues.SetValues(typeResidencyFees);
				// Marking the row Modified makes its save write all columns.
				this._dbContext.Entry(destination).State = System.Data.Entity.EntityState.Modified;

				this.OperationResult = this._dbContext.SaveChanges();
			}
			// With an empty list no save runs, so OperationResult keeps its earlier value, or
			// becomes 1 if that was 0.
			if (this.OperationResult == 0)
			{
				this.OperationResult = 1;
			}
		}

		public void Delete(int id)
		{
			var destination = this._dbContext.WF_TypeResidencyFees.Single(p => p.TypeResidencyFeeCode == id);
			this._dbContext.WF_TypeResidencyFees.Remove(destination);
			this.OperationResult = this._dbContext.SaveChanges();
		}

        /// <summary>
        /// Single-model edits are rejected; updates go through the list overload.
        /// </summary>
        public void Edit(TypeResidencyFeesModel model)
        {
            throw new NotSupportedException();
        }
    }
}
