/*
 * Entity Framework context for the plugin's event database, with one table per analytics event
 * type plus zones and line-crossing zones.
 */
using Meldetra.Migrations;
using Meldetra.Models.Events;
using System.Data.Entity;

namespace Meldetra.DAL
{
    public class MeldetraPluginContext : DbContext
    {
        /// <summary>
        /// The base connection string names the local default SQL Server instance and catalog
        /// MeldetraPluginDB with Windows authentication. Each construction registers an initializer
        /// that migrates the database to the latest version through Configuration, so model changes
        /// are applied when the database is first initialized.
        /// </summary>
        public MeldetraPluginContext() 
            : base("Data Source=.;Initial Catalog=MeldetraPluginDB;Integrated Security=true")
        {
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<MeldetraPluginContext, Configuration>());
        }

        /// <summary>
        /// Each DbSet maps an event model to a table; adding or changing one changes the model,
        /// which the automatic migrations enabled in Configuration then apply.
        /// </summary>
        public virtual DbSet<CameraMaskedEvent> CameraMaskedEvents { get; set; }
        public virtual DbSet<CrowdingEvent> CrowdingEvents { get; set; }
        public virtual DbSet<DriverOnMobileEvent> DriverOnMobileEvents { get; set; }
        public virtual DbSet<FireAndSmokeEvent> FireAndSmokeEvents { get; set; }
        public virtual DbSet<FREvent> FREvents { get; set; }
        public virtual DbSet<IntruderEvent> IntruderEvents { get; set; }
        public virtual DbSet<LineCrossingEvent> LineCrossingEvents { get; set; }
        public virtual DbSet<LoitteringEvent> LoitteringEvents { get; set; }
        public virtual DbSet<LPREvent> LPREvents { get; set; }
        public virtual DbSet<ObjectDetectionEvent> ObjectDetectionEvents { get; set; }
        public virtual DbSet<OccupancyEvent> OccupancyEvents { get; set; }
        public virtual DbSet<PeopleCountEvent> PeopleCountEvents { get; set; }
        public virtual DbSet<RedLightViolationEvent> RedLightViolationEvents { get; set; }
        public virtual DbSet<SocialDistanceEvent> SocialDistanceEvents { get; set; }
        public virtual DbSet<SpeedViolationEvent> SpeedViolationEvents { get; set; }
        public virtual DbSet<ThermalEvent> ThermalEvents { get; set; }
        public virtual DbSet<VehicleClassificationEvent> VehicleClassificationEvents { get; set; }
        public virtual DbSet<VehicleCountEvent> VehicleCountEvents { get; set; }
        public virtual DbSet<Zone> Zones { get; set; }
        public virtual DbSet<LineCrossingZone> LineCrossingZones { get; set; }
    }
}
