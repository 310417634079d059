/*
 * Chooses the overtime type and pay factor for an overtime span, and handles basic reads and
 * writes of overtime type rows. GetOverTimeFactor reads the "WFMethodOFCalculateOvertime" config
 * value and branches on it. One branch looks up the type by start hour. Another blends the factors
 * of the rows with codes 8, 9 and 10 into the row with code 11, using the span's minutes in each
 * window. The last branch picks a fixed code from day-off, changed-day-off and holiday checks. The
 * blend helpers compare each span end against inclusive FromTime–ToTime windows. They also need
 * GetTimeMorning, which splits a span into its code-8 part and the part that falls in codes 9 and
 * 10.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Repository over the WF_OvertimeType table. It also reads the Closings table through the same
    /// context.
    /// </summary>
    public class OvertimeTypeRepository : BaseRepository, IRepository<OvertimeTypeModel, int>
    {
        /// <summary>
        /// Set by Dispose(bool) so that a second Dispose call does not dispose the context again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Entity context owned by this instance. It is created in the constructor and disposed in
        /// Dispose.
        /// </summary>
        private readonly WorkFlowEntities dbContext;

        #region--Actions: Constructor--

        /// <summary>
        /// The base class keeps the connection string and language, and GetOverTimeFactor reuses
        /// them to create sibling repositories. The context is built from the same connection
        /// string.
        /// </summary>
        public OvertimeTypeRepository(string connectionString, Languages language) : base(connectionString, language)
        {
            this.dbContext = new WorkFlowEntities(connectionString);
        }

        #endregion

        /// <summary>
        /// Standard dispose pattern: the context is released only when called with disposing true,
        /// and only the first time.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.dbContext.Dispose();
                }
            }
            // The flag is set whether or not disposing was true, so a later Dispose(true) will not
            // release the context.
            this.disposed = true;
        }
        /// <summary>
        /// Suppresses finalization because the managed context has already been released here.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Loads the whole table into memory, then maps it with the static AutoMapper mapping to
        /// OvertimeTypeModel.
        /// </summary>
        public List<OvertimeTypeModel> GetAll()
        {
             return Mapper.Map<List<WF_OvertimeType>, List<OvertimeTypeModel>>(this.dbContext.WF_OvertimeType.ToList());
        }

        /// <summary>
        /// GetOverTimeFactor for a span that ends on the same day.
        /// </summary>
        public OvertimeTypeModel GetOverTimeFactor(int? employeecode, DateTime? overtimeDate, TimeSpan? timeFrom, TimeSpan? timeTo)
        {
            // Same-day overload: passes isNextDay false and leaves isOpen at its default of false,
            // so scheduled day-offs are checked.
            return GetOverTimeFactor(employeecode, overtimeDate, timeFrom, timeTo, false);
        }

        /// <summary>
        /// method get Overtime Factor ( Like: Payment: Overtime Hours Mechanism )
        /// 
        /// </summary>
        /// <param name="employeecode"></param>
        /// <param name="overtimeDate"></param>
        /// <param name="timeFrom"></param>
        /// <param name="timeTo"></param>
        /// <returns></returns>
        public OvertimeTypeModel GetOverTimeFactor(int? employeecode, DateTime? overtimeDate, TimeSpan? timeFrom, TimeSpan? timeTo, bool isNextDay, bool isOpen = false)
        {
            OvertimeTypeModel overTimeTypeModel;
            // The calculation runs in a fresh repository with its own context. Factor values
            // written onto the code-11 row by the helpers stay in that context and not in this
            // instance's dbContext, which Add, Edit and Delete save. The repositories created here
            // are not disposed in this method.
            OvertimeTypeRepository overtimeTypeRepository = new OvertimeTypeRepository(this.ConnectionString, this.LanguageId);
            EmployeeRepository employeeRepository = new EmployeeRepository(this.ConnectionString, this.LanguageId);

            ConfigParameterRepository configparameterRepository = new ConfigParameterRepository(this.ConnectionString, this.LanguageId);
            // Convert.ToInt32 throws if the config value is not an integer string. GetById's
            // result is dereferenced directly, so the config row must exist.
            int methodOvertime = Convert.ToInt32(configparameterRepository.GetById("WFMethodOFCalculateOvertime").ConfigValue);

            // Method 52: the type is the first row whose inclusive window contains timeFrom;
            // timeTo is ignored.
            if (methodOvertime == 52)
            {
                overTimeTypeModel = overtimeTypeRepository.GetOvertimeTypeByHour(timeFrom);
            }
            else if (methodOvertime == 59)
            {
                // True only when both timeFrom and timeTo fall inside the code-8 window.
                bool checkMorning = overtimeTypeRepository.CheckFromAndToTimeMorning(timeFrom, timeTo);
                bool fromEvening2TOEvening1;
                // True when each end lies in the code-9 or code-10 window. The out flag is set
                // only when the span starts in the code-10 window and ends in the code-9 window.
                bool checkEvening = overtimeTypeRepository.CheckFromAndToTimeEvening(timeFrom, timeTo, out fromEvening2TOEvening1);

                // A span that continues into the next day and sits wholly in the code-8 window
                // gets the morning blend. Without isNextDay, the code-8 check alone does not
                // choose this branch.
                if (isNextDay && checkMorning)
                {
                    overTimeTypeModel = overtimeTypeRepository.GetOvertimeTypeOpenLawMorning(timeFrom, timeTo);
                }
                else
                {
                    // Evening blend only for a span that starts in code 10 and ends in code 9.
                    // Every other span goes to the general blend in GetOvertimeTypeOpenLaw.
                    if (fromEvening2TOEvening1 && checkEvening)
                    {
                        overTimeTypeModel = overtimeTypeRepository.GetOvertimeTypeOpenLawEvening(timeFrom, timeTo);
                    }
                    else
                    {
                        overTimeTypeModel = overtimeTypeRepository.GetOvertimeTypeOpenLaw(timeFrom, timeTo);
                    }
                }
            }
            else
            {
                // Default method: the type comes from the calendar, not the clock. Null
                // employeecode becomes 0 and a null date becomes DateTime.MinValue through
                // GetValueOrDefault.
                ChangeDayoffRequestRepository changeDayoffRequestRepository = new ChangeDayoffRequestRepository(this.ConnectionString, this.LanguageId);
                bool isChangeDayOff = changeDayoffRequestRepository.CheckEmployeeChangeDayOff(employeecode.GetValueOrDefault(), overtimeDate.GetValueOrDefault());
                
                // A scheduled day-off counts only when isOpen is false, but a changed day-off
                // counts either way. Either one picks code 2 ahead of the holiday check.
                if ((!isOpen && employeeRepository.CheckDayOffByTimeSchedule(employeecode.GetValueOrDefault(), overtimeDate.GetValueOrDefault())) || isChangeDayOff)
                {
                    overTimeTypeModel = overtimeTypeRepository.GetById(2);
                }
                else if (employeeRepository.CheckHoliday(overtimeDate.GetValueOrDefault()))
                {
                    // Holiday, when the day is not a day-off.
                    overTimeTypeModel = overtimeTypeRepository.GetById(3);
                }
                else
                {
                    // Neither a day-off nor a holiday: code 1.
                    overTimeTypeModel = overtimeTypeRepository.GetById(1);
                }
            }
            
            return overTimeTypeModel;
        }

        public OvertimeTypeModel GetById(int id)
        {
            // Single throws when no row, or more than one row, has this code.
            return Mapper.Map<WF_OvertimeType, OvertimeTypeModel>(this.dbContext.WF_OvertimeType.Single(p => p.OvertimeTypeCode == id));
        }

        /// <summary>
        /// method get overtime type by hour ( Like: Payment: Overtime Hours Mechanism )
        /// </summary>
        /// <param name="timeFrom"></param>
        /// <returns></returns>
        public OvertimeTypeModel GetOvertimeTypeByHour(TimeSpan? timeFrom)
        {
            // Inclusive on both ends; FirstOrDefault takes the first match when windows overlap or
            // touch.
            return Mapper.Map<WF_OvertimeType, OvertimeTypeModel>(this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.FromTime <= timeFrom && p.ToTime >= timeFrom));
        }

        /// <summary>
        ///  method check if From Time and To Time are morning ( Like: Payment: Overtime Hours Mechanism )
        /// </summary>
        /// <param name="timeFrom"></param>
        /// <param name="timeTo"></param>
        /// <returns></returns>
        public bool CheckFromAndToTimeMorning(TimeSpan? timeFrom, TimeSpan? timeTo)
        {
            bool check = false;
            bool checkTo = false;

            // The code-8 row is loaded by its fixed code. If it is missing, both checks stay false
            // and the method returns false.
            WF_OvertimeType overtimeTypeMorning = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 8);
            // Lifted comparisons on nullable TimeSpan are false when either side is null, so a
            // null timeFrom never matches.
            if (overtimeTypeMorning != null && overtimeTypeMorning.FromTime <= timeFrom && overtimeTypeMorning.ToTime >= timeFrom)
            {
                check = true;
            }

            if (overtimeTypeMorning != null && overtimeTypeMorning.FromTime <= timeTo && overtimeTypeMorning.ToTime >= timeTo)
            {
                checkTo = true;
            }

            // Both ends must lie in the code-8 window; one end alone is not enough.
            if (check && checkTo)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// check To TIme and From TIme evening ( Like: Payment: Overtime Hours Mechanism )
        /// </summary>
        /// <param name="timeFrom"></param>
        /// <param name="timeTo"></param>
        /// <returns></returns>
        public bool CheckFromAndToTimeEvening(TimeSpan? timeFrom, TimeSpan? timeTo, out bool fromEvening2TOEvening1)
        {
            bool check = false;
            bool checkTo = false;
            bool fromCheck = false;
            bool toCheck = false;
            // Assigned before any lookup, so the out value is false on every early path.
            fromEvening2TOEvening1 = false;

            WF_OvertimeType overtimeTypeEvening1 = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 9);
            WF_OvertimeType overtimeTypeEvening2 = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 10);

            // The code-9 window is tested first. fromCheck is set only when timeFrom misses code 9
            // and hits code 10.
            if (overtimeTypeEvening1 != null && overtimeTypeEvening1.FromTime <= timeFrom && overtimeTypeEvening1.ToTime >= timeFrom)
            {
                check = true;
            }
            else if (overtimeTypeEvening2 != null && overtimeTypeEvening2.FromTime <= timeFrom && overtimeTypeEvening2.ToTime >= timeFrom)
            {
                check = true;
                fromCheck = true;
            }

            // For the end it is the reverse: toCheck marks an end inside code 9. An end that is in
            // code 10 only leaves toCheck false.
            if (overtimeTypeEvening1 != null && overtimeTypeEvening1.FromTime <= timeTo && overtimeTypeEvening1.ToTime >= timeTo)
            {
                checkTo = true;
                toCheck = true;
            }
            else if (overtimeTypeEvening2 != null && overtimeTypeEvening2.FromTime <= timeTo && overtimeTypeEvening2.ToTime >= timeTo)
            {
                checkTo = true;
            }

            // Both markers together mean the span goes from the code-10 window into the code-9
            // window.
            if (fromCheck && toCheck)
            {
                fromEvening2TOEvening1 = true;
            }

            if (check && checkTo)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// method get overtime factor like (those opened on a labor law :: work on holiday at work) ( Like: Payment: Overtime Hours Mechanism )
        /// </summary>
        /// <param name="timeFrom"></param>
        /// <param name="timeTo"></param>
        /// <returns></returns>
        public OvertimeTypeModel GetOvertimeTypeOpenLawEvening(TimeSpan? timeFrom, TimeSpan? timeTo)
        {
            WF_OvertimeType overtimeTypeOpenLaw;
            // The rows with codes 8, 9 and 10 must exist. The code-10 lookup is dereferenced at
            // once and throws NullReferenceException when missing, and the Factor reads below do
            // the same for codes 8 and 9.
            WF_OvertimeType overtimeTypeMorning = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 8);
            WF_OvertimeType overtimeTypeEvening = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 9);
            TimeSpan? overTimeToEvening2 = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 10).ToTime;

            // GetTimeMorning is called with the span from the code-10 ToTime up to timeTo. It
            // returns the code-8 minutes of that stretch and puts the code-9/10 minutes into
            // morningTimePer. It must hit the code-8 window, or .Value below throws.
            TimeSpan? timeMorning = this.GetTimeMorning(overTimeToEvening2, timeTo, out TimeSpan? morningTimePer);
            // Minutes from the start up to the end of the code-10 window.
            TimeSpan? timeEvening = overTimeToEvening2 - timeFrom;
            double morningMinute = 0;
            double eveningMinute = 0;

            double factorMorning;
            double factorEvening;

            // Minutes outside code 8 (morningTimePer plus timeEvening) are weighted by the code-9
            // Factor, and the code-8 minutes by the code-8 Factor. Each minute count is rounded
            // first.
            morningMinute = Math.Round(morningTimePer.Value.TotalMinutes + timeEvening.Value.TotalMinutes) * overtimeTypeEvening.Factor;
            eveningMinute = Math.Round(timeMorning.Value.TotalMinutes) * overtimeTypeMorning.Factor;
            TimeSpan? totalTime = morningTimePer + timeMorning + timeEvening;
            // Weighted average over the rounded total. Example: 30 + 60 minutes at Factor 2 and 90
            // minutes at Factor 1.5 give (180 + 135) / 180 = 1.75. A total of zero minutes divides
            // by zero.
            factorMorning = (morningMinute + eveningMinute) / Math.Round(totalTime.Value.TotalMinutes);

            /* Add BalanceFactor */
            double factorMidEvening = 0;
            double factorMidMorning = 0;

            // BalanceFactor adds to the blend only when it is set and positive; otherwise its part
            // stays 0.
            if (overtimeTypeEvening.BalanceFactor != null && overtimeTypeEvening .BalanceFactor > 0)
            {
                factorMidEvening = Math.Round(morningTimePer.Value.TotalMinutes + timeEvening.Value.TotalMinutes) * overtimeTypeEvening.BalanceFactor.GetValueOrDefault();
            }

            if (overtimeTypeMorning.BalanceFactor != null && overtimeTypeMorning .BalanceFactor > 0)
            {
                factorMidMorning = Math.Round(timeMorning.Value.TotalMinutes) * overtimeTypeMorning.BalanceFactor.GetValueOrDefault();
            }

            // Same minute weighting as the Factor blend, but with BalanceFactor values, over the
            // same total.
            factorEvening = (factorMidMorning + factorMidEvening) / Math.Round(totalTime.Value.TotalMinutes);

            // The blend is written onto the code-11 row and that row is returned. If code 11 is
            // missing, null is mapped.
            overtimeTypeOpenLaw = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 11);
            if (overtimeTypeOpenLaw != null)
            {
                overtimeTypeOpenLaw.Factor = factorMorning;
                overtimeTypeOpenLaw.BalanceFactor = factorEvening;
            }

            return Mapper.Map<WF_OvertimeType, OvertimeTypeModel>(overtimeTypeOpenLaw);
        }

        /// <summary>
        /// method get overtime factor like (those opened on a labor law :: work on holiday at work :: Beginning) ( Like: Payment: Overtime Hours Mechanism )
        /// </summary>
        /// <param name="timeFrom"></param>
        /// <param name="timeTo"></param>
        /// <returns></returns>
        public OvertimeTypeModel GetOvertimeTypeOpenLawMorning(TimeSpan? timeFrom, TimeSpan? timeTo)
        {
            WF_OvertimeType overtimeTypeOpenLaw;
            WF_OvertimeType overtimeTypeMorning = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 8);
            WF_OvertimeType overtimeTypeEvening = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 9);
            // The code-10 ToTime is the split point. As in the evening blend, a missing code-10
            // row throws here.
            TimeSpan? overTimeToFrom = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 10).ToTime;

            // Measures from timeFrom up to the code-10 ToTime. The code-8 part is returned, and
            // the code-9/10 part goes into morningTimePer.
            TimeSpan? timeMorning = this.GetTimeMorning(timeFrom, overTimeToFrom, out TimeSpan? morningTimePer);
            // Minutes after the code-10 window up to timeTo, which this blend weights with the
            // code-8 Factor.
            TimeSpan? timeEvening = timeTo - overTimeToFrom;
            double morningMinute = 0;
            double eveningMinute = 0;

            double factorMorning;
            double factorEvening;

            // Opposite split from the evening blend: only morningTimePer gets the code-9 Factor,
            // while timeMorning plus timeEvening get the code-8 Factor.
            morningMinute = Math.Round(morningTimePer.Value.TotalMinutes) * overtimeTypeEvening.Factor;
            eveningMinute = Math.Round(timeMorning.Value.TotalMinutes + timeEvening.Value.TotalMinutes) * overtimeTypeMorning.Factor;
            TimeSpan? totalTime = morningTimePer + timeMorning + timeEvening;
            // Example: 60 minutes at Factor 2 plus 30 + 30 minutes at Factor 1.5 give (120 + 90) /
            // 120 = 1.75.
            factorMorning = (morningMinute + eveningMinute) / Math.Round(totalTime.Value.TotalMinutes);

            /* Add BalanceFactor */
            double factorMidEvening = 0;
            double factorMidMorning = 0;

            if (overtimeTypeEvening.BalanceFactor != null && overtimeTypeEvening.BalanceFactor > 0)
            {
                factorMidEvening = Math.Round(morningTimePer.Value.TotalMinutes) * overtimeTypeEvening.BalanceFactor.GetValueOrDefault();
            }

            if (overtimeTypeMorning.BalanceFactor != null && overtimeTypeMorning.BalanceFactor > 0)
            {
                factorMidMorning = Math.Round(timeMorning.Value.TotalMinutes + timeEvening.Value.TotalMinutes) * overtimeTypeMorning.BalanceFactor.GetValueOrDefault();
            }

            // Balance blend over the same rounded total, using only positive BalanceFactor values.
            factorEvening = (factorMidMorning + factorMidEvening) / Math.Round(totalTime.Value.TotalMinutes);

            // As in the evening blend, the result is carried on the code-11 row.
            overtimeTypeOpenLaw = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 11);
            if (overtimeTypeOpenLaw != null)
            {
                overtimeTypeOpenLaw.Factor = factorMorning;
                overtimeTypeOpenLaw.BalanceFactor = factorEvening;
            }

            return  Mapper.Map<WF_OvertimeType, OvertimeTypeModel>(overtimeTypeOpenLaw);
        }

        /// <summary>
        /// method get overtime factor like (those opened on a labor law :: work on holiday at work) ( Like: Payment: Overtime Hours Mechanism )
        /// </summary>
        /// <param name="timeFrom"></param>
        /// <param name="timeTo"></param>
        /// <returns></returns>
        public OvertimeTypeModel GetOvertimeTypeOpenLaw(TimeSpan? timeFrom, TimeSpan? timeTo)
        {
            bool checkFromMorning = false;
            bool checkFromEvening = false;
            bool checkToEvening = false;

            TimeSpan? minutesMorning = null;
            TimeSpan? minutesEvening = null;
            double minutesMorningFactor = 0;
            double minutesEveningFactor = 0;
            double minutesMorningBalanceFactor = 0;
            double minutesEveningBalanceFactor = 0;

            WF_OvertimeType overtimeTypeOpenLaw;
            WF_OvertimeType overtimeTypeMorning = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 8);

            // Morning part: from timeFrom to the window's end if the span starts in code 8, else
            // from the window's start to timeTo if it ends there.
            if (overtimeTypeMorning != null && overtimeTypeMorning.FromTime <= timeFrom && overtimeTypeMorning.ToTime >= timeFrom)
            {
                checkFromMorning = true;
                minutesMorning = overtimeTypeMorning.ToTime - timeFrom;
                minutesMorningFactor = minutesMorning.Value.TotalMinutes * overtimeTypeMorning.Factor;

                if (overtimeTypeMorning.BalanceFactor != null && overtimeTypeMorning.BalanceFactor > 0)
                {
                    minutesMorningBalanceFactor = minutesMorning.Value.TotalMinutes * overtimeTypeMorning.BalanceFactor.GetValueOrDefault();
                }
            }
            else if (overtimeTypeMorning != null && overtimeTypeMorning.FromTime <= timeTo && overtimeTypeMorning.ToTime >= timeTo)
            {
                checkFromMorning = true;
                minutesMorning = timeTo - overtimeTypeMorning.FromTime;
                minutesMorningFactor = minutesMorning.Value.TotalMinutes * overtimeTypeMorning.Factor;

                if (overtimeTypeMorning.BalanceFactor != null && overtimeTypeMorning.BalanceFactor > 0)
                {
                    minutesMorningBalanceFactor = minutesMorning.Value.TotalMinutes * overtimeTypeMorning.BalanceFactor.GetValueOrDefault();
                }
            }

            WF_OvertimeType overtimeTypeEvening1 = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 9);

            // Evening part from code 9: an end in the window counts from FromTime to timeTo, and
            // otherwise a start in it counts from timeFrom to ToTime.
            if (overtimeTypeEvening1 != null && overtimeTypeEvening1.FromTime <= timeTo && overtimeTypeEvening1.ToTime >= timeTo)
            {
                checkFromEvening = true;
                // One minute is added so the end minute counts: FromTime 10:00 and timeTo 10:59
                // give 60 minutes, not 59.
                TimeSpan timeToEvening1 = timeTo.Value.Add(TimeSpan.Parse("00:01:00"));
                minutesEvening = timeToEvening1 - overtimeTypeEvening1.FromTime;
                minutesEveningFactor = minutesEvening.Value.TotalMinutes * overtimeTypeEvening1.Factor;

                if (overtimeTypeEvening1.BalanceFactor != null && overtimeTypeEvening1.BalanceFactor > 0)
                {
                    minutesEveningBalanceFactor = minutesEvening.Value.TotalMinutes * overtimeTypeEvening1.BalanceFactor.GetValueOrDefault();
                }
            }
            else if (overtimeTypeEvening1 != null && overtimeTypeEvening1.FromTime <= timeFrom && overtimeTypeEvening1.ToTime >= timeFrom)
            {
                checkFromEvening = true;
                minutesEvening = overtimeTypeEvening1.ToTime - timeFrom;
                minutesEveningFactor = minutesEvening.Value.TotalMinutes * overtimeTypeEvening1.Factor;

                if (overtimeTypeEvening1.BalanceFactor != null && overtimeTypeEvening1.BalanceFactor > 0)
                {
                    minutesEveningBalanceFactor = minutesEvening.Value.TotalMinutes * overtimeTypeEvening1.BalanceFactor.GetValueOrDefault();
                }
            }

            WF_OvertimeType overtimeTypeEvening2 = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 10);

            // A code-10 match replaces the code-9 minutes and products rather than adding to them,
            // so only one evening window enters the blend.
            if (overtimeTypeEvening2 != null && overtimeTypeEvening2.FromTime <= timeTo && overtimeTypeEvening2.ToTime >= timeTo)
            {
                checkToEvening = true;
                minutesEvening = timeTo - overtimeTypeEvening2.FromTime;
                minutesEveningFactor = minutesEvening.Value.TotalMinutes * overtimeTypeEvening2.Factor;

                if (overtimeTypeEvening2.BalanceFactor != null && overtimeTypeEvening2.BalanceFactor > 0)
                {
                    minutesEveningBalanceFactor = minutesEvening.Value.TotalMinutes * overtimeTypeEvening2.BalanceFactor.GetValueOrDefault();
                }
            }
            else if (overtimeTypeEvening2 != null && overtimeTypeEvening2.FromTime <= timeFrom && overtimeTypeEvening2.ToTime >= timeFrom)
            {
                checkToEvening = true;
                minutesEvening = overtimeTypeEvening2.ToTime - timeFrom;
                minutesEveningFactor = minutesEvening.Value.TotalMinutes * overtimeTypeEvening2.Factor;

                if (overtimeTypeEvening2.BalanceFactor != null && overtimeTypeEvening2.BalanceFactor > 0)
                {
                    minutesEveningBalanceFactor = minutesEvening.Value.TotalMinutes * overtimeTypeEvening2.BalanceFactor.GetValueOrDefault();
                }
            }

            // The blend is used only when the span touches the morning window and at least one
            // evening window. Otherwise the plain hour lookup below applies.
            if (checkFromMorning && (checkFromEvening || checkToEvening))
            {
                // Unlike the two blends above, the minutes are not rounded here.
                TimeSpan? totalTime =  minutesEvening + minutesMorning;
                double factorMorning = minutesEveningFactor + minutesMorningFactor;
                double factorEvening = minutesEveningBalanceFactor + minutesMorningBalanceFactor;
                // Example: 60 morning minutes at Factor 1.5 (90) and 30 evening minutes at Factor
                // 2 (60) give 150 / 90 ≈ 1.667.
                factorMorning = factorMorning / totalTime.Value.TotalMinutes;
                factorEvening = factorEvening / totalTime.Value.TotalMinutes;

                overtimeTypeOpenLaw = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 11);

                if (overtimeTypeOpenLaw != null)
                {
                    overtimeTypeOpenLaw.Factor = factorMorning;
                    overtimeTypeOpenLaw.BalanceFactor = factorEvening;
                }
             }
            else
            {
                // Same rule as GetOvertimeTypeByHour: the first row whose window contains
                // timeFrom.
                overtimeTypeOpenLaw = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.FromTime <= timeFrom && p.ToTime >= timeFrom);
            }

            return Mapper.Map<WF_OvertimeType, OvertimeTypeModel>(overtimeTypeOpenLaw);
        }

        /// <summary>
        /// Maps the model to a new entity, inserts it, and stores the SaveChanges row count in
        /// OperationResult.
        /// </summary>
        public int Add(OvertimeTypeModel model)
        {
            WF_OvertimeType overtime = Mapper.Map<OvertimeTypeModel, WF_OvertimeType>(model);

            this.dbContext.WF_OvertimeType.Add(overtime);
            this.OperationResult = this.dbContext.SaveChanges();
            // Read after SaveChanges, so a key generated by the database is available here.
            return overtime.OvertimeTypeCode;
        }

        public void Edit(OvertimeTypeModel model)
        {
            // Single throws when the code in the model matches no row.
            WF_OvertimeType lang = this.dbContext.WF_OvertimeType.Single(p => p.OvertimeTypeCode == model.OvertimeTypeCode);
            // SetValues copies model properties whose names match entity properties onto the
            // tracked entity.
            this.dbContext.Entry(lang).CurrentValues.SetValues(model);

            // Marking the entity Modified makes SaveChanges write an update for it.
            this.dbContext.Entry(lang).State = System.Data.Entity.EntityState.Modified;

            this.OperationResult = this.dbContext.SaveChanges();
            // A count of 0 is turned into 1, so callers reading OperationResult see the edit as
            // done.
            if (this.OperationResult == 0)
            {
                this.OperationResult = 1;
            }
        }

        public void Delete(int id)
        {
            // Single throws when id is missing, so nothing is removed and OperationResult keeps
            // its value.
            WF_OvertimeType lang = this.dbContext.WF_OvertimeType.Single(p => p.OvertimeTypeCode == id);
            this.dbContext.WF_OvertimeType.Remove(lang);
            this.OperationResult = this.dbContext.SaveChanges();
        }

        public List<OvertimeTypeModel> GetOvertimeTypes()
        {
            // Projection for lists: only the code and both names are filled; every other model
            // property keeps its default.
            return (from s in this.dbContext.WF_OvertimeType
                    select new OvertimeTypeModel()
                    {
                        OvertimeTypeCode = s.OvertimeTypeCode,
                        Name = s.Name,
                        Arabic_Name = s.Arabic_Name

                    }).ToList();
        }

        public int GetClosingMonth(int year)
        {
            // Highest period closed in the given year. DefaultIfEmpty makes a year with no
            // closings return 0 instead of throwing.
            return this.dbContext.Closings.Where(p => p.PYear == year).Select(p => p.period).DefaultIfEmpty((byte)0).Max();
        }

        public int GetClosingYear()
        {
            // Highest closed year, or 0 when the Closings table is empty.
            return this.dbContext.Closings.Select(p => p.PYear).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// method get time morning ( Like: Payment: Overtime Hours Mechanism )
        /// </summary>
        /// <param name="timeFrom"></param>
        /// <param name="timeTo"></param>
        /// <param name="timeEvening"></param>
        /// <returns></returns>
        public TimeSpan? GetTimeMorning(TimeSpan? timeFrom, TimeSpan? timeTo, out TimeSpan? timeEvening)
        {
            // Splits the span from timeFrom to timeTo across windows 8, 9 and 10. The code-8
            // minutes are returned and the combined code-9/10 minutes go out in timeEvening.
            // timeFrom is moved forward as each window is used up, so the later windows measure
            // from where the earlier one stopped.
            bool checkfMorning = false;
            bool checktMorning = false;
            bool checkEvening = false;
            TimeSpan? timeMorning = null;
            timeEvening = null;
            double TimeMorningFactor = 0;

            double TimeMorningBalanceFactor = 0;
            double TimeMorningMinutes = 0;

            WF_OvertimeType OvertimeTypeOpenLaw;

            // One minute, added to window ends so they count inclusively.
            TimeSpan OneMinute = TimeSpan.Parse("00:01:00");
            TimeSpan? timeFor24HMorning = null;
            
            WF_OvertimeType overtimeTypeMorning = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 8);
            // Start inside the code-8 window: the morning part runs to the window's end, or to
            // timeTo if that comes first.
            if (overtimeTypeMorning != null && (overtimeTypeMorning.FromTime <= timeFrom && overtimeTypeMorning.ToTime >= timeFrom))
            {
                checkfMorning = true;

                timeMorning = timeTo >= overtimeTypeMorning.ToTime ? overtimeTypeMorning.ToTime - timeFrom : timeTo - timeFrom;
                TimeMorningFactor = timeMorning.Value.TotalMinutes * overtimeTypeMorning.Factor;
                // When the span runs past the morning window, timeFrom moves to one minute after
                // it, so the evening windows are measured from there.
                timeFrom = timeTo >= overtimeTypeMorning.ToTime ? overtimeTypeMorning.ToTime.Value.Add(OneMinute) : timeFrom;
            }
            else if (overtimeTypeMorning != null && (overtimeTypeMorning.FromTime <= timeTo && overtimeTypeMorning.ToTime >= timeTo))
            {
                checkfMorning = true;
                // Only the end is in the morning window: count from the window's start.
                timeMorning = timeTo - overtimeTypeMorning.FromTime;
                TimeMorningFactor = timeMorning.Value.TotalMinutes * overtimeTypeMorning.Factor;
            }

            /* Add BalanceFactor */
            WF_OvertimeType overtimeTypeEvening1 = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 9);
            WF_OvertimeType overtimeTypeEvening2 = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 10);
            
            if (overtimeTypeEvening1 != null)
            {
                // An end inside code 9 counts from its FromTime to timeTo plus one minute.
                // Otherwise a start inside it counts to ToTime plus one minute.
                if (overtimeTypeEvening1.FromTime <= timeTo && overtimeTypeEvening1.ToTime >= timeTo)
                {
                    checktMorning = true;
                    TimeSpan timeToEvening1 = timeTo.Value.Add(OneMinute);
                    timeEvening = timeToEvening1 - overtimeTypeEvening1.FromTime;
                    TimeMorningMinutes = timeEvening.Value.TotalMinutes * overtimeTypeEvening1.Factor;
                }
                else if (overtimeTypeEvening1.FromTime <= timeFrom && overtimeTypeEvening1.ToTime >= timeFrom)
                {
                    checktMorning = true;
                    TimeSpan timeToEvening1 = overtimeTypeEvening1.ToTime.Value.Add(OneMinute);
                    timeEvening = timeToEvening1 - timeFrom;
                    TimeMorningMinutes = timeEvening.Value.TotalMinutes * overtimeTypeEvening1.Factor;
                    // The code-10 row must exist here. Moving timeFrom to its FromTime makes the
                    // code-10 check below take the whole code-10 window when timeTo is outside it.
                    timeFrom = overtimeTypeEvening2.FromTime;
                }
            }

            if (overtimeTypeEvening2 != null)
            {
                // Code-10 minutes: FromTime to timeTo when the end lies inside, or timeFrom to
                // ToTime when only the start does. No extra minute is added.
                if (overtimeTypeEvening2.FromTime <= timeTo && overtimeTypeEvening2.ToTime >= timeTo)
                {
                    checkEvening = true;
                    timeFor24HMorning = (timeTo - overtimeTypeEvening2.FromTime);
                    TimeMorningBalanceFactor = timeFor24HMorning.Value.TotalMinutes * overtimeTypeEvening2.Factor;
                }
                else if (overtimeTypeEvening2.FromTime <= timeFrom && overtimeTypeEvening2.ToTime >= timeFrom)
                {
                    checkEvening = true;
                    timeFor24HMorning = overtimeTypeEvening2.ToTime - timeFrom;
                    TimeMorningBalanceFactor = timeFor24HMorning.Value.TotalMinutes * overtimeTypeEvening2.Factor;
                }
            }

            // The code-10 minutes are added to any code-9 minutes, so timeEvening holds the total
            // outside code 8.
            if (timeFor24HMorning != null)
            {
                timeEvening = timeEvening == null ? timeFor24HMorning : timeEvening + timeFor24HMorning;
            }

            // Same blend rule as the other helpers: a weighted average of Factor over morning plus
            // evening minutes, written onto the tracked code-11 row. The blend helpers that call
            // this method then assign Factor on that row themselves.
            if (checkfMorning && (checktMorning || checkEvening))
            {
                TimeSpan? totalTime =  timeEvening + timeMorning;
                double factorEvening = TimeMorningBalanceFactor + TimeMorningMinutes + TimeMorningFactor;
                factorEvening = factorEvening / totalTime.Value.TotalMinutes;

                OvertimeTypeOpenLaw = this.dbContext.WF_OvertimeType.FirstOrDefault(p => p.OvertimeTypeCode == 11);
                if (OvertimeTypeOpenLaw != null)
                {
                    OvertimeTypeOpenLaw.Factor = factorEvening;
                }
            }

            // Null when neither end was in the code-8 window; the blend helpers then throw on
            // .Value.
            return timeMorning;
        }
    }
}
