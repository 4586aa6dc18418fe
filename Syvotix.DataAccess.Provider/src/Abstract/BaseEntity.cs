/*
 * Empty abstract base type that the providers' Save, Update and Delete methods accept.
 */
namespace Syvotix.DataAccess.Provider.Abstract
{
    public abstract class BaseEntity
    {
        protected BaseEntity()
        {
        }
    }
}
