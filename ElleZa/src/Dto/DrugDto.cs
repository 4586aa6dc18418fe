using System;

namespace ElleZa.Dto{
    [Serializable]
    public class DrugDto
    {
        public int Id { get; set; }
        public string Name { get; set; } //İlac Adı
        public long Barcode { get; set; } //İlac barkod
        public int SGKCode { get; set; } //Sgk no
        public decimal PackingQuantity { get; set; } //ambalaj miktarı
        public decimal BoxUnitQuantity { get; set; } //Kutu birim miktarı
        public decimal SingleDoseAmount { get; set; } //Tek doz miktarı
        public int DrugTypeId { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
