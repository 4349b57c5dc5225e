/*
 * Migration settings for MeldetraPluginContext: automatic migrations apply model changes without
 * explicit migration classes, and Seed adds no data.
 */
using Meldetra.DAL;
using System.Data.Entity.Migrations;

namespace Meldetra.Migrations
{
    internal sealed class Configuration : DbMigrationsConfiguration<MeldetraPluginContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
            ContextKey = "Meldetra.DAL.MeldetraPluginContext";
        }

        protected override void Seed(MeldetraPluginContext context)
        {
        }
    }
}
