/*
 * Holds one text note and its integer type code.
 */
namespace ElleZa.EreceteDto{
    public class EreceteAciklamaBilgisi
    {
        public string aciklama { get; set; } 
        public int aciklamaTuru { get; set; } 
    }
}
