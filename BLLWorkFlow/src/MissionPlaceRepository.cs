/*
 * Reads and writes mission places and their per-level allowance rows in WorkFlowEntities, mapping
 * entities to models with AutoMapper's static Mapper. Each instance owns one context, created in
 * the constructor and released by Dispose, so every query and save in it shares one change
 * tracker. Level-based lookups first read an employee's LevelCode and then filter
 * WF_MissionPlaceLevel rows by it. Writes store the SaveChanges count in the inherited
 * OperationResult, and Edit replaces a place's level rows as a whole instead of updating them one
 * by one.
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
using Models.Common;
using DALTATOArchitectureBase.ExtensionMethods;
using System.Data.Entity;

#endregion Using Directives

namespace BLL.WorkFlow
{
	public class MissionPlaceRepository : BaseRepository, IRepository<MissionPlaceModel, int>, IDisposable
	{
		private bool _disposed;
		/// <summary>
		/// Owned by this repository and disposed only through Dispose.
		/// </summary>
		private readonly WorkFlowEntities _dbContext;

		public MissionPlaceRepository(string connectionString, Languages language)
			: base(connectionString, language)
		{
			this._dbContext = new WorkFlowEntities(connectionString);
		}

		/// <summary>
		/// The context is released only on an explicit Dispose call, when disposing is true; later
		/// calls do nothing more because _disposed is checked first.
		/// </summary>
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

		public List<MissionPlaceModel> GetAll()
		{
			return Mapper.Map<List<WF_MissionPlace>, List<MissionPlaceModel>>(this._dbContext.WF_MissionPlace.ToList());
		}

		public List<MissionPlaceModel> GetMissionPlaceByLevel(int employeecode)
		{
			// A missing employee and an employee with a null LevelCode both fall back to 0, so the
			// query then returns the places that have a level row with code 0.
			byte levelCode = this._dbContext.Employees.Where(x => x.EmployeeCode == employeecode).Select(p => p.LevelCode).FirstOrDefault() ?? 0;
			return Mapper.Map<List<WF_MissionPlace>, List<MissionPlaceModel>>(this._dbContext.WF_MissionPlace.Include(x=>x.WF_MissionPlaceLevel).Where(z=>z.WF_MissionPlaceLevel.Any(p=>p.LevelCode == levelCode)).ToList());
		}

		/// <summary>
		/// Returns one row per level: first the levels defined for the place, marked selected with
		/// their Amount, then every other level, unselected and with no amount. With levels 1 to 4
		/// and rows for 1 and 3, the result is 1 and 3 selected, followed by 2 and 4 unselected.
		/// </summary>
		public List<MissionPlaceLevelModel> GetMissionPlaceLevels(int missionPlaceCode)
		{
			var missionPlaceLevelModels = new List<MissionPlaceLevelModel>();
			var levels = this._dbContext.WF_MissionPlaceLevel.Where(p => p.MissionPlaceCode == missionPlaceCode).Include(p => p.Levels).ToList();
			

			foreach (var level in levels)
			{
				missionPlaceLevelModels.Add(new MissionPlaceLevelModel
				{
					IsSelected = true,
					MissionPlaceCode = level.MissionPlaceCode,
					LevelName = (this.LanguageId == Languages.English) ? level.Levels.Name : level.Levels.Arabic_Name,
					MissionPlaceLevelCode=level.MissionPlaceLevelCode,
					Amount=level.Amount, 
					LevelCode=level.LevelCode
				});
			}

			var levelCodes = levels.Select(p => p.LevelCode).ToList();

			// levelCodes is an in-memory list, so Contains becomes a NOT IN filter in the SQL
			// query.
			var levelsNotDefined = this._dbContext.Levels.Where(p => !levelCodes.Contains(p.LevelCode)).ToList();
			
			foreach (var level in levelsNotDefined)
			{
				missionPlaceLevelModels.Add(new MissionPlaceLevelModel
				{
					IsSelected = false,
					LevelName = (this.LanguageId == Languages.English) ? level.Name : level.Arabic_Name,
					MissionPlaceCode=missionPlaceCode,
					LevelCode=level.LevelCode
				});
			}

			return missionPlaceLevelModels;
		}



		public MissionPlaceModel GetById(int id)
		{
			// Single throws when no place has this code, so callers get an exception, not null.
			return Mapper.Map<WF_MissionPlace, MissionPlaceModel>(this._dbContext.WF_MissionPlace
				.Include(p => p.WF_MissionPlaceLevel)
				.Single(p => p.MissionPlaceCode == id));
		}

		public MissionPlaceLevelModel GetByLevel(int missionPlaceCode,int employeeCode)
        {
			// A missing employee or one with no grade matches no allowance row, unlike the fallback
			// to 0 in GetMissionPlaceByLevel.
			var levelCode = this._dbContext.Employees.Where(x => x.EmployeeCode == employeeCode).Select(p => p.LevelCode).FirstOrDefault();
			return Mapper.Map<WF_MissionPlaceLevel, MissionPlaceLevelModel>(this._dbContext.WF_MissionPlaceLevel.Where(v=> v.MissionPlaceCode== missionPlaceCode && v.LevelCode==levelCode).FirstOrDefault());
		}


		public int Add(MissionPlaceModel model)
		{
			var missionPlace = Mapper.Map<MissionPlaceModel, WF_MissionPlace>(model);

			this._dbContext.WF_MissionPlace.Add(missionPlace);

			this.OperationResult = this._dbContext.SaveChanges();
			// Read after SaveChanges so a key generated by the store has been written back to the
			// entity.
			return missionPlace.MissionPlaceCode;
		}

		public void Edit(MissionPlaceModel model)
		{
			var destination = this._dbContext.WF_MissionPlace.Include(p => p.WF_MissionPlaceLevel).Single(p => p.MissionPlaceCode == model.MissionPlaceCode);
			// SetValues copies the model properties whose names match entity properties; the level
			// collection is handled separately below.
			this._dbContext.Entry(destination).CurrentValues.SetValues(model);
			// Every existing level row is removed and the model's MissionPlaceLevels are added
			// again, so the model's list must hold all levels that should remain.
			this._dbContext.WF_MissionPlaceLevel.RemoveRange(destination.WF_MissionPlaceLevel.Where(p => p.MissionPlaceCode == model.MissionPlaceCode));
			foreach (var mpLevel in model.MissionPlaceLevels)
			{
				var missionPlaceLevel = Mapper.Map<MissionPlaceLevelModel, WF_MissionPlaceLevel>(mpLevel);
				destination.WF_MissionPlaceLevel.Add(missionPlaceLevel);
			}
			this._dbContext.ChangeTracker.DetectChanges();
			this.OperationResult = this._dbContext.SaveChanges();
			// SaveChanges returns 0 when nothing changed; forcing 1 makes an unchanged edit still
			// report success.
			if (this.OperationResult == 0)
			{
				this.OperationResult = 1;
			}
		}

		public void Delete(int id)
		{
			var destination = this._dbContext.WF_MissionPlace.Single(p => p.MissionPlaceCode == id);
			var missionPlaceLevels = this._dbContext.WF_MissionPlaceLevel.Where(p => p.MissionPlaceCode == id).ToList();
			// The level rows and the place are removed in the same SaveChanges call.
			this._dbContext.WF_MissionPlaceLevel.RemoveRange(missionPlaceLevels);
			this._dbContext.WF_MissionPlace.Remove(destination);
			this.OperationResult = this._dbContext.SaveChanges();
		}

		public List<MissionPlaceModel> GetMissionPlaces()
		{
			// Only the code and both names are projected inside the query, so other columns and
			// the level rows are not loaded.
			return this._dbContext.WF_MissionPlace.Select(s => new MissionPlaceModel
			{
				MissionPlaceCode = s.MissionPlaceCode,
				Name = s.Name,
				Arabic_Name = s.Arabic_Name
			}).ToList();
		}
	}
}
