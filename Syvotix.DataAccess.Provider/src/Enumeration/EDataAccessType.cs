/*
 * Selects the data access library; DataBase builds a provider only for NPoco.
 */
namespace Syvotix.DataAccess.Provider.Enumeration
{
    public enum EDataAccessType
    {
        NPoco,
    }
}
