using System;
using System.Configuration;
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
        }

        /// <summary>A text no other test run has used, to keep each test's rows apart.</summary>
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
    }

    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
