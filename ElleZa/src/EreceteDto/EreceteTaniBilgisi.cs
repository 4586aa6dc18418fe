/*
 * Holds two strings, taniAdi and taniKodu, so the code is kept as text.
 */
namespace ElleZa.EreceteDto{
    public class EreceteTaniBilgisi
    {
        public string taniAdi { get; set; } 
        public string taniKodu { get; set; } 
    }
}
