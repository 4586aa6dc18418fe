/*
 * Maps a drug row to the Drug table, keyed by Id, holding a barcode, codes, decimal quantities and
 * a DrugTypeId; DrugDao searches it by Name prefix.
 */
using Syvotix.DataAccess.Provider.Abstract;
using NPoco;

namespace AlreTro.Entity
{
    [NPoco.TableName("Drug")]
    [NPoco.PrimaryKey("Id")]
    public class Drug : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public long Barcode { get; set; }
        public int SGKCode { get; set; }
        public decimal PackingQuantity { get; set; }
        public decimal BoxUnitQuantity { get; set; }
        public decimal SingleDoseAmount { get; set; }
        public int DrugTypeId { get; set; }
    }
}
