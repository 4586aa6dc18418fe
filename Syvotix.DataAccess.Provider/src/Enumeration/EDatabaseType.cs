/*
 * Database engines that NPocoDataAccessProvider maps one-to-one onto NPoco's own DatabaseType
 * values.
 */
namespace Syvotix.DataAccess.Provider.Enumeration
{
    public enum EDatabaseType
    {
        Firebird,
        MySQL,
        Oracle,
        OracleManaged,
        PostgreSQL,
        SQLCe,
        SQLite,
        SqlServer2005,
        SqlServer2008,
        SqlServer2012,
    }
}
