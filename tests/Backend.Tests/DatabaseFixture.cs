using System;
using System.Configuration;
using System.Reflection;
using Syvotix.DataAccess.Provider;
using Syvotix.DataAccess.Provider.Enumeration;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    /// <summary>Points the data layer at the test database, as a host does at its start.</summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            DataBase.DataAccessType = EDataAccessType.NPoco;
            DataBase.DatabaseType = EDatabaseType.PostgreSQL;
            DataBase.ConnectionString = ConfigurationManager.ConnectionStrings["Backend"].ConnectionString;

            // Under Mono the first use of System.Web (HttpUtility, as the API client uses it) puts a web
            // configuration system in place, which reads only machine.config in a process without an
            // entry assembly, such as the test host's domain: the settings of this test assembly's
            // .config would be lost. Let that happen now, then put the test domain's own system back.
            var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            var ownConfigSystem = configSystem?.GetValue(null);
            System.Web.HttpUtility.UrlEncode("@");
            configSystem?.SetValue(null, ownConfigSystem);
        }

        /// <summary>A text no other test run has used, to keep each test's rows apart.</summary>
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
    }

    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
