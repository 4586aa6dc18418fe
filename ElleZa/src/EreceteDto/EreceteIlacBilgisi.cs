/*
 * XML-serializable entry of whole-number and text fields plus one double, with a repeated list of
 * EreceteIlacAciklamaBilgisi notes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ElleZa.EreceteDto{
    public class EreceteIlacBilgisi
    {
        public int adet { get; set; }
        public long barkod { get; set; }
        public string ilacAdi { get; set; }
        public int kullanimDoz1 { get; set; }
        public double kullanimDoz2 { get; set; }
        public int kullanimPeriyot { get; set; }
        public int kullanimPeriyotBirimi { get; set; }
        public int kullanimSekli { get; set; }
        /// <summary>
        /// XmlElement writes each list item as a repeated ereceteIlacAciklamaBilgisi element
        /// directly inside this one, with no wrapping array element.
        /// </summary>
        [XmlElement("ereceteIlacAciklamaBilgisi")]
        public List<EreceteIlacAciklamaBilgisi> ereceteIlacAciklamaBilgisi  { get; set; }
    }
}
