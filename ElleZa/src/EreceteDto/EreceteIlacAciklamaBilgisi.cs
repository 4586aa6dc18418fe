/*
 * Note entry listed under each EreceteIlacBilgisi, holding text and an integer type code.
 */
namespace ElleZa.EreceteDto{
    public class EreceteIlacAciklamaBilgisi
    {
        public string aciklama { get; set; } 
        public int aciklamaTuru { get; set; } 
    }
}
