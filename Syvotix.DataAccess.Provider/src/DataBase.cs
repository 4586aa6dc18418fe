/*
 * Static factory that builds a new DataAccessProvider on every call. Any access type, database
 * type or connection string that the caller does not pass is taken from the shared static
 * properties. The shorter overloads all chain into the three-argument one, so these properties
 * must be set before the parameterless call. Changing them affects every later caller in the
 * process.
 */
using Syvotix.DataAccess.Provider.Abstract;
using Syvotix.DataAccess.Provider.Enumeration;

namespace Syvotix.DataAccess.Provider
{
    public static class DataBase
    {
        public static EDataAccessType DataAccessType { get; set; }
        public static EDatabaseType DatabaseType { get; set; }

        public static string ConnectionString { get; set; }

        public static DataAccessProvider DataAccessProvider()
        {
            return DataAccessProvider(DataAccessType, DatabaseType, ConnectionString);
        }

        public static DataAccessProvider DataAccessProvider(string connectionString)
        {
            return DataAccessProvider(DataAccessType, DatabaseType, connectionString);
        }

        public static DataAccessProvider DataAccessProvider(EDataAccessType dataAccessType)
        {
            return DataAccessProvider(dataAccessType, DatabaseType);
        }

        public static DataAccessProvider DataAccessProvider(EDataAccessType dataAccessType, EDatabaseType databaseType)
        {
            return DataAccessProvider(dataAccessType, databaseType, ConnectionString);
        }

        /// <summary>
        /// Only NPoco is handled here; any other access type value yields null instead of a
        /// provider.
        /// </summary>
        public static DataAccessProvider DataAccessProvider(EDataAccessType dataAccessType, EDatabaseType databaseType, string connectionString)
        {
            switch (dataAccessType)
            {
                case EDataAccessType.NPoco:
                    return new NPocoDataAccessProvider(databaseType, connectionString);
            }
            return null;
        }
    }
}
