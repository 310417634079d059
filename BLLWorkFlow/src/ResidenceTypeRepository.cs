/*
 * Reads and writes residence types in WorkFlowEntities through one context owned by each instance,
 * mapping rows to models with AutoMapper or projecting them into lookup items. Filters on
 * IsEditable and HaveDifferentTrack choose subsets for callers. Writes record the SaveChanges
 * count in the inherited OperationResult, which Edit raises from 0 to 1.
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
	public class ResidenceTypeRepository : BaseRepository, IRepository<ResidenceTypeModel, int>, IDisposable
	{
		private bool _disposed;
		private readonly WorkFlowEntities _dbContext;

		public ResidenceTypeRepository(string connectionString, Languages language)
			: base(connectionString, language)
		{
			// Disposed only through Dispose, which releases it once.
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

		public List<ResidenceTypeModel> GetAll()
		{
			return Mapper.Map<List<WF_ResidenceTypes>, List<ResidenceTypeModel>>(this._dbContext.WF_ResidenceTypes.ToList());
		}

		public List<ResidenceTypeModel> GetByIsEditable(bool? isEditable = null)
		{
			return Mapper.Map<List<WF_ResidenceTypes>, List<ResidenceTypeModel>>(this._dbContext.WF_ResidenceTypes.WhereIf(isEditable.HasValue, p=>p.IsEditable==isEditable).ToList());
		}

		public List<LookUpModel> GetResidenceTypesThatHaveDifferentTrack(bool haveDifferentTrack = true)
        {
			// Returns lookup items for types whose HaveDifferentTrack equals the argument; the
			// default true picks those that have it, false picks the rest.
			return this._dbContext.WF_ResidenceTypes.Where(p => p.HaveDifferentTrack == haveDifferentTrack)
					.Select(s => new LookUpModel
					{
						LookUpCode = s.ResidenceTypeCode,
						Name = s.Name,
						Arabic_Name = s.Arabic_Name
					}).ToList();
		}

		public ResidenceTypeModel GetById(int id)
		{
			// Single throws if no type has this code.
			return Mapper.Map<WF_ResidenceTypes, ResidenceTypeModel>(this._dbContext.WF_ResidenceTypes.Single(p => p.ResidenceTypeCode == id));
		}

		public int Add(ResidenceTypeModel model)
		{
			var residenceType = Mapper.Map<ResidenceTypeModel, WF_ResidenceTypes>(model);

			this._dbContext.WF_ResidenceTypes.Add(residenceType);

			this.OperationResult = this._dbContext.SaveChanges();
			// Read after SaveChanges so a key generated by the store is available.
			return residenceType.ResidenceTypeCode;
		}

		public void Edit(ResidenceTypeModel model)
		{
			var destination = this._dbContext.WF_ResidenceTypes.Single(p => p.ResidenceTypeCode == model.ResidenceTypeCode);
			this._dbContext.Entry(destination).CurrentValues.SetValues(model);
			// Marking the entity Modified makes SaveChanges write every column, not only those
			// SetValues changed.
			this._dbContext.Entry(destination).State = System.Data.Entity.EntityState.Modified;
			this._dbContext.ChangeTracker.DetectChanges();
			this.OperationResult = this._dbContext.SaveChanges();
			// A zero count becomes 1 so an edit that changed nothing still reports success.
			if (this.OperationResult == 0)
			{
				this.OperationResult = 1;
			}
		}

		public void Delete(int id)
		{
			// Single throws for an unknown code before anything is removed.
			var destination = this._dbContext.WF_ResidenceTypes.Single(p => p.ResidenceTypeCode == id);
			this._dbContext.WF_ResidenceTypes.Remove(destination);
			this.OperationResult = this._dbContext.SaveChanges();
		}
	}
}
