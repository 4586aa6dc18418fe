/*
 * Root XML-serializable record made of flat header values, a nested KisiBilgisi, and three
 * repeated lists of EreceteIlacBilgisi, EreceteTaniBilgisi and EreceteAciklamaBilgisi. The date is
 * kept as the string receteTarihi, so its format is set by the caller rather than here.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ElleZa.EreceteDto
{
    public class ereceteBilgisi
    {
        public int tesisKodu { get; set; }
        public long tcKimlikNo { get; set; }
        public string protokolNo { get; set; } 
        public int provizyonTipi { get; set; }
        public int receteAltTuru { get; set; }
        public string receteTarihi { get; set; }
        public int receteTuru { get; set; }
        public string seriNo { get; set; }
        public string takipNo { get; set; } 
        public long doktorTcKimlikNo { get; set; }
        public string doktorAdi { get; set; }
        public string doktorSoyadi { get; set; }
        public int doktorBransKodu { get; set; }
        public int doktorSertifikaKodu { get; set; }
        public KisiBilgisi kisiBilgisi { get; set; }
        /// <summary>
        /// XmlElement flattens each list into repeated sibling elements with the given name and no
        /// wrapper element, and a null list writes no elements.
        /// </summary>
        [XmlElement("ereceteIlacBilgisi")]
        public List<EreceteIlacBilgisi> ereceteIlacBilgisi { get; set; }
        [XmlElement("ereceteTaniBilgisi")]
        public List<EreceteTaniBilgisi> ereceteTaniBilgisi { get; set; }
        [XmlElement("ereceteAciklamaBilgisi")]
        public List<EreceteAciklamaBilgisi> ereceteAciklamaBilgisi { get; set; }
    }
}
