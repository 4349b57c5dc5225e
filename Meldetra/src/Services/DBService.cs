/*
 * Reads and writes analytic event rows through MeldetraPluginContext, with one event table for
 * each analytic kind. Each reader takes an inclusive date range, sorts newest first and returns
 * one page chosen by 1-based first and last positions. GetSelectedAnalyticEventsCount counts the
 * same date range for a type string, so a caller can work out how many pages there are.
 * CheckExistingEventInDB and UpdateExistingEventInDB handle only LPR events and use the same
 * lookup: same VehicleId, stored time on or after local midnight today, and the same hour of day.
 * Every public method gets its context through GetDbContext, so no state is kept between calls.
 */
using Meldetra;
using Meldetra.DAL;
using Meldetra.Models.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using VideoOS.Platform.Messaging;

namespace Meldetra.Services
{
    /// <summary>
    /// Holds no fields, and each method works on a context it creates itself, so one instance can
    /// serve any number of calls.
    /// </summary>
    public class DBService
    {
        /// <summary>
        /// Returns a new context on every call rather than a shared one; the two LPR methods wrap
        /// theirs in using blocks so it is disposed when they finish.
        /// </summary>
        public MeldetraPluginContext GetDbContext()
        {
            return new MeldetraPluginContext();
        }

        /// <summary>
        /// Positions are 1-based and inclusive after sorting newest first. With first 1 and last 20
        /// this skips 0 rows and takes 20; with first 21 and last 40 it skips 20 and takes 20,
        /// which gives the second page. Both date bounds are inclusive.
        /// </summary>
        public IList<CameraMaskedEvent> GetCameraMaskedEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            // ToList runs the query here, so the caller gets a filled list rather than a deferred
            // query, and every later page request queries the table again.
            return GetDbContext().CameraMaskedEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        /// <summary>
        /// Pages the crowding table the same way as GetCameraMaskedEvents; its date filter must
        /// stay the same as the CROWDING case in GetSelectedAnalyticEventsCount, or the page count
        /// and the pages will disagree.
        /// </summary>
        public IList<CrowdingEvent> GetCrowdingEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().CrowdingEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        public IList<DriverOnMobileEvent> GetDriverOnMobileEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().DriverOnMobileEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        public IList<FireAndSmokeEvent> GetFireAndSmokeEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().FireAndSmokeEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        /// <summary>
        /// The type string that counts these rows is "FR".
        /// </summary>
        public IList<FREvent> GetFREvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().FREvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        public IList<IntruderEvent> GetIntruderEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().IntruderEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        public IList<LineCrossingEvent> GetLineCrossingEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().LineCrossingEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        /// <summary>
        /// The table name is spelled LoitteringEvents here and in the count method, while the type
        /// string that counts it is "LOITERINGDETECTION".
        /// </summary>
        public IList<LoitteringEvent> GetLoitteringEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().LoitteringEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        /// <summary>
        /// Paged read of the LPR table, the same table that CheckExistingEventInDB and
        /// UpdateExistingEventInDB search.
        /// </summary>
        public IList<LPREvent> GetLPREvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
           return GetDbContext().LPREvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        public IList<ObjectDetectionEvent> GetObjectDetectionEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().ObjectDetectionEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        public IList<OccupancyEvent> GetOccupancyEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().OccupancyEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                           .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        public IList<PeopleCountEvent> GetPeopleCountEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().PeopleCountEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                           .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        /// <summary>
        /// Counted under the type string "RLVD".
        /// </summary>
        public IList<RedLightViolationEvent> GetRedLightViolationEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().RedLightViolationEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                           .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        public IList<SocialDistanceEvent> GetSocialDistanceEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().SocialDistanceEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                           .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        /// <summary>
        /// Counted under the type string "SVD".
        /// </summary>
        public IList<SpeedViolationEvent> GetSpeedViolationEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().SpeedViolationEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                           .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        public IList<ThermalEvent> GetThermalEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().ThermalEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                           .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        public IList<VehicleClassificationEvent> GetVehicleClassificationEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().VehicleClassificationEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                           .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        /// <summary>
        /// Last of the paged readers. Adding a new event table needs a reader like this and a
        /// matching case in the switch below, using the same date filter.
        /// </summary>
        public IList<VehicleCountEvent> GetVehicleCountEvents(DateTime fromDate, DateTime toDate,
            int uifirsteventindex, int uilasteventindex)
        {
            return GetDbContext().VehicleCountEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate)
                           .OrderByDescending(e => e.DateTime).Skip(uifirsteventindex - 1).Take(uilasteventindex - uifirsteventindex + 1).ToList();
        }

        /// <summary>
        /// The type string must match a case exactly, including case and underscores, for example
        /// "LINE_CROSSING". Any other string, or null, returns 0, the same as a known type with no
        /// rows.
        /// </summary>
        public int GetSelectedAnalyticEventsCount(DateTime fromDate, DateTime toDate, string selectedAnalyticType)
        {
            int selAnalyticCount = 0;
            // Each case counts with the same inclusive date filter as the matching paged reader,
            // so the result equals the number of rows those readers can page through. For example,
            // 45 rows give pages 1-20, 21-40 and 41-45.
            switch (selectedAnalyticType)
            {
                case "CAMERAMASKED":
                    selAnalyticCount = GetDbContext().CameraMaskedEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "CROWDING":
                    selAnalyticCount = GetDbContext().CrowdingEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "DRIVERONMOBILE":
                    selAnalyticCount = GetDbContext().DriverOnMobileEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                // The string and the table name differ here, as they do in the LOITERINGDETECTION,
                // OBJECTS, RLVD and SVD cases, so the mapping cannot be derived from either name.
                case "FIRESMOKEDETECTION":
                    selAnalyticCount = GetDbContext().FireAndSmokeEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "FR":
                    selAnalyticCount = GetDbContext().FREvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "INTRUDERDETECTION":
                    selAnalyticCount = GetDbContext().IntruderEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "LINE_CROSSING":
                    selAnalyticCount = GetDbContext().LineCrossingEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "LOITERINGDETECTION":
                    selAnalyticCount = GetDbContext().LoitteringEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "LPR":
                    selAnalyticCount = GetDbContext().LPREvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "OBJECTS":
                    selAnalyticCount = GetDbContext().ObjectDetectionEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "OCCUPANCY":
                    selAnalyticCount = GetDbContext().OccupancyEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "PEOPLECOUNT":
                    selAnalyticCount = GetDbContext().PeopleCountEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "RLVD":
                    selAnalyticCount = GetDbContext().RedLightViolationEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "SOCIALDISTANCEMONITORING":
                    selAnalyticCount = GetDbContext().SocialDistanceEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "SVD":
                    selAnalyticCount = GetDbContext().SpeedViolationEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "THERMAL":
                    selAnalyticCount = GetDbContext().ThermalEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "VEHICLECLASSIFICATION":
                    selAnalyticCount = GetDbContext().VehicleClassificationEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
                case "VEHICLECOUNT":
                    selAnalyticCount = GetDbContext().VehicleCountEvents.Where(e => e.DateTime >= fromDate && e.DateTime <= toDate).Count();
                    break;
            }
            return selAnalyticCount;
        }

        /// <summary>
        /// Returns true only for an LPR event whose vehicle already has a row stored today in the
        /// same hour. Any other event type, or null, gives false without touching the database.
        /// </summary>
        public bool CheckExistingEventInDB(BaseEvent evnt)
        {
            BaseEvent getEvent = null;
            if (evnt != null)
            {
                // EventType is compared as an exact string, so only "LPR" reaches the lookup.
                if(evnt.EventType == "LPR")
                {
                    LPREvent lprEvent = evnt as LPREvent;
                    using (MeldetraPluginContext _dbContext = GetDbContext())
                    {
                        // The window is the clock hour of the incoming time, limited to rows from
                        // local midnight today onward. An event at 14:35 matches a row for the
                        // same VehicleId stored at 14:02 today, but not one at 13:59 today or at
                        // 14:10 yesterday. Hour compares only the hour of day, not the date.
                        getEvent = _dbContext.LPREvents.FirstOrDefault(e => e.VehicleId == lprEvent.VehicleId
                            && e.DateTime >= DateTime.Today && e.DateTime.Hour == lprEvent.DateTime.Hour);
                    }
                }
            }
            if (getEvent == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the stored LPR row with the same vehicle, day and hour lookup as
        /// CheckExistingEventInDB, overwrites it with the incoming read, and reports whether
        /// SaveChanges wrote anything.
        /// </summary>
        public bool UpdateExistingEventInDB(BaseEvent evnt)
        {
            // Stays 0 for a null event, a non-LPR type or no matching row, and each of those cases
            // returns false.
            int queryResult = 0;
            if (evnt != null)
            {
                if (evnt.EventType == "LPR")
                {
                    LPREvent lprEvent = evnt as LPREvent;
                    // The entity found here must be changed and saved on this same context,
                    // because SaveChanges only writes changes the context is tracking.
                    using (MeldetraPluginContext _dbContext = GetDbContext())
                    {
                        // This lookup must stay identical to the one in CheckExistingEventInDB, or
                        // a caller that checks first and then updates could find a row in one and
                        // miss it in the other.
                        LPREvent getEvent = _dbContext.LPREvents.FirstOrDefault(e => e.VehicleId == lprEvent.VehicleId
                        && e.DateTime >= DateTime.Today && e.DateTime.Hour == lprEvent.DateTime.Hour);

                        if(getEvent != null)
                        {
                            // Each field takes the incoming value when it differs and otherwise
                            // keeps the stored one, so after these lines the stored read matches
                            // the incoming read field by field; a stored null path or number is
                            // replaced too.
                            getEvent.VehicleNumber = Equals(getEvent.VehicleNumber, lprEvent.VehicleNumber) ? getEvent.VehicleNumber : lprEvent.VehicleNumber;
                            getEvent.AbsoluteLPImagePath = Equals(getEvent.AbsoluteLPImagePath, lprEvent.AbsoluteLPImagePath) ? getEvent.AbsoluteLPImagePath : lprEvent.AbsoluteLPImagePath;
                            getEvent.AbsoluteVehicleImagePath = Equals(getEvent.AbsoluteVehicleImagePath, lprEvent.AbsoluteVehicleImagePath) ? getEvent.AbsoluteVehicleImagePath : lprEvent.AbsoluteVehicleImagePath;
                            getEvent.RelativeLPImagePath = Equals(getEvent.RelativeLPImagePath, lprEvent.RelativeLPImagePath) ? getEvent.RelativeLPImagePath : lprEvent.RelativeLPImagePath;
                            getEvent.RelativeVehicleImagePath = Equals(getEvent.RelativeVehicleImagePath, lprEvent.RelativeVehicleImagePath) ? getEvent.RelativeVehicleImagePath : lprEvent.RelativeVehicleImagePath;
                            // Replacing the time moves the stored row to the latest read, for
                            // example from 14:02 to 14:35. The hour does not change because the
                            // lookup required it to match, so the row still matches later reads in
                            // that hour.
                            getEvent.DateTime = getEvent.DateTime.Equals(lprEvent.DateTime) ? getEvent.DateTime : lprEvent.DateTime;
                            // SaveChanges returns the number of entries written, and queryResult
                            // is tested against that number below.
                            queryResult = _dbContext.SaveChanges();
                        }

                    }
                }
            }
            if (queryResult > 0)
            {
                return true;
            }
            return false;
        }
    }
}
