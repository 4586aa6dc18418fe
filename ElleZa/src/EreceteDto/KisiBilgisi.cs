/*
 * Person record whose cinsiyeti and dogumTarihi are plain strings, formatted by whoever fills
 * them.
 */
namespace ElleZa.EreceteDto{
    public class KisiBilgisi
    {
        public long tcKimlikNo { get; set; }
        public string adi { get; set; }
        public string soyadi { get; set; }
        public string cinsiyeti { get; set; }
        public string dogumTarihi { get; set; }
    }
}
