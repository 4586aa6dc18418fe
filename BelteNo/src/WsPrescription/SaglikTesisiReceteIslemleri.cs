/*
 * Client of the SGK e-prescription service (saglikTesisiReceteIslemleriWS): the service contract,
 * its client and the message classes with the fields that PrescriptionWs and the mappers use.
 * Messages are document/literal, serialized by XmlSerializer in the service's namespace.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace BelteNo.WsPrescription
{
    /// <summary>
    /// XmlSerializerFormat makes WCF read and write the DVO classes below with XmlSerializer, so
    /// each public property becomes an XML element named after it; renaming a property changes the
    /// message.
    /// </summary>
    [ServiceContract(Namespace = Sgk.Namespace)]
    [XmlSerializerFormat]
    public interface SaglikTesisiReceteIslemleri
    {
        /// <summary>
        /// An empty Action sends requests with an empty SOAP action, and a ReplyAction of * accepts
        /// a reply with any action; the result is read from an element named return. Every
        /// operation in this contract uses the same settings.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ereceteGirisCevapDVO ereceteGiris(ereceteGirisIstekDVO ereceteGirisIstekDVO);

        /// <summary>
        /// Takes the prescription as signed bytes instead of an ereceteDVO, plus surumNumarasi; its
        /// reply has the same members as the ereceteGiris reply.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        imzaliEreceteGirisCevapDVO imzaliEreceteGiris(imzaliEreceteGirisIstekDVO imzaliEreceteGirisIstekDVO);

        /// <summary>
        /// Identifies the prescription only by ereceteNo, alongside the facility code and doctor
        /// number.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ereceteSilCevapDVO ereceteSil(ereceteSilIstekDVO ereceteSilIstekDVO);

        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        imzaliEreceteSilCevapDVO imzaliEreceteSil(imzaliEreceteSilIstekDVO imzaliEreceteSilIstekDVO);

        /// <summary>
        /// Query keyed by patient, doctor and facility numbers; the reply is an array of full
        /// ereceteDVO records.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ereceteListeSorguCevapDVO ereceteListeSorgu(ereceteListeSorguIstekDVO ereceteListeSorguIstekDVO);
    }

    /// <summary>
    /// Each method passes its request straight to ClientBase.Channel and returns the reply
    /// untouched, so faults and timeouts reach the caller as thrown exceptions.
    /// </summary>
    public class SaglikTesisiReceteIslemleriClient : ClientBase<SaglikTesisiReceteIslemleri>, SaglikTesisiReceteIslemleri
    {
        /// <summary>
        /// The only constructor: binding and endpoint have to be supplied in code, since this
        /// client reads neither from configuration.
        /// </summary>
        public SaglikTesisiReceteIslemleriClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public ereceteGirisCevapDVO ereceteGiris(ereceteGirisIstekDVO ereceteGirisIstekDVO) => Channel.ereceteGiris(ereceteGirisIstekDVO);

        public imzaliEreceteGirisCevapDVO imzaliEreceteGiris(imzaliEreceteGirisIstekDVO imzaliEreceteGirisIstekDVO) => Channel.imzaliEreceteGiris(imzaliEreceteGirisIstekDVO);

        public ereceteSilCevapDVO ereceteSil(ereceteSilIstekDVO ereceteSilIstekDVO) => Channel.ereceteSil(ereceteSilIstekDVO);

        public imzaliEreceteSilCevapDVO imzaliEreceteSil(imzaliEreceteSilIstekDVO imzaliEreceteSilIstekDVO) => Channel.imzaliEreceteSil(imzaliEreceteSilIstekDVO);

        public ereceteListeSorguCevapDVO ereceteListeSorgu(ereceteListeSorguIstekDVO ereceteListeSorguIstekDVO) => Channel.ereceteListeSorgu(ereceteListeSorguIstekDVO);
    }

    /// <summary>
    /// tesisKodu and doktorTcKimlikNo are value types and are always serialized, written as 0 when
    /// left unset.
    /// </summary>
    public class ereceteGirisIstekDVO
    {
        public ereceteDVO ereceteDVO { get; set; }
        public int tesisKodu { get; set; }
        public long doktorTcKimlikNo { get; set; }
    }

    /// <summary>
    /// XmlSerializer writes imzaliErecete as base64 text inside the message.
    /// </summary>
    public class imzaliEreceteGirisIstekDVO
    {
        public byte[] imzaliErecete { get; set; }
        public int tesisKodu { get; set; }
        public long doktorTcKimlikNo { get; set; }
        public int surumNumarasi { get; set; }
    }

    public class ereceteSilIstekDVO
    {
        public string ereceteNo { get; set; }
        public int tesisKodu { get; set; }
        public long doktorTcKimlikNo { get; set; }
    }

    /// <summary>
    /// Unlike the signed entry request, facility, doctor and version travel here as strings, so
    /// callers format the numbers themselves.
    /// </summary>
    public class imzaliEreceteSilIstekDVO
    {
        public byte[] imzaliEreceteSil { get; set; }
        public string tesisKodu { get; set; }
        public string doktorTcKimlikNo { get; set; }
        public string surumNumarasi { get; set; }
    }

    public class ereceteListeSorguIstekDVO
    {
        public long hastaTcKimlikNo { get; set; }
        public long doktorTcKimlikNo { get; set; }
        public int tesisKodu { get; set; }
    }

    /// <summary>
    /// Outcome of an entry: sonucKodu and the two messages are text, and ereceteDVO carries a
    /// prescription record.
    /// </summary>
    public class ereceteGirisCevapDVO
    {
        public string sonucKodu { get; set; }
        public string sonucMesaji { get; set; }
        public string uyariMesaji { get; set; }
        public ereceteDVO ereceteDVO { get; set; }
    }

    /// <summary>
    /// Adds no members, so the signed entry reply is read exactly like the plain one.
    /// </summary>
    public class imzaliEreceteGirisCevapDVO : ereceteGirisCevapDVO
    {
    }

    public class ereceteSilCevapDVO
    {
        public string sonucKodu { get; set; }
        public string sonucMesaji { get; set; }
        public string uyariMesaji { get; set; }
    }

    public class imzaliEreceteSilCevapDVO : ereceteSilCevapDVO
    {
    }

    /// <summary>
    /// ereceteListesi stays null when the reply carries no list element.
    /// </summary>
    public class ereceteListeSorguCevapDVO
    {
        public ereceteDVO[] ereceteListesi { get; set; }
    }

    /// <summary>
    /// receteTuru is the only nullable field here, so it alone can be left without a value; the int
    /// and long fields are always written, as 0 when unset, and dates such as receteTarihi travel
    /// as strings.
    /// </summary>
    public class ereceteDVO
    {
        public string doktorAdi { get; set; }
        public int doktorBransKodu { get; set; }
        public int doktorSertifikaKodu { get; set; }
        public string doktorSoyadi { get; set; }
        public long doktorTcKimlikNo { get; set; }
        public ereceteAciklamaDVO[] ereceteAciklamaListesi { get; set; }
        public ereceteIlacDVO[] ereceteIlacListesi { get; set; }
        public string ereceteNo { get; set; }
        public ereceteTaniDVO[] ereceteTaniListesi { get; set; }
        public kisiDVO kisiDVO { get; set; }
        public string protokolNo { get; set; }
        public int provizyonTipi { get; set; }
        public int receteAltTuru { get; set; }
        public string receteTarihi { get; set; }
        public int? receteTuru { get; set; }
        public string seriNo { get; set; }
        public string takipNo { get; set; }
        public long tcKimlikNo { get; set; }
        public int tesisKodu { get; set; }
    }

    /// <summary>
    /// kullanimDoz1 is a whole number but kullanimDoz2 is a double; geriOdemeKapsaminda is text,
    /// not a bool, and kullanimSekli may be null.
    /// </summary>
    public class ereceteIlacDVO
    {
        public int adet { get; set; }
        public long barkod { get; set; }
        public ereceteIlacAciklamaDVO[] ereceteIlacAciklamaListesi { get; set; }
        public string geriOdemeKapsaminda { get; set; }
        public string ilacAdi { get; set; }
        public int kullanimDoz1 { get; set; }
        public double kullanimDoz2 { get; set; }
        public int kullanimPeriyot { get; set; }
        public int kullanimPeriyotBirimi { get; set; }
        public int? kullanimSekli { get; set; }
    }

    public class ereceteTaniDVO
    {
        public string taniAdi { get; set; }
        public string taniKodu { get; set; }
    }

    /// <summary>
    /// Same two members as ereceteIlacAciklamaDVO, yet a separate type: one is used on the
    /// prescription, the other on each drug line.
    /// </summary>
    public class ereceteAciklamaDVO
    {
        public string aciklama { get; set; }
        public int aciklamaTuru { get; set; }
    }

    public class ereceteIlacAciklamaDVO
    {
        public string aciklama { get; set; }
        public int aciklamaTuru { get; set; }
    }

    /// <summary>
    /// dogumTarihi and cinsiyeti are plain strings, so no date or code format is checked on this
    /// side.
    /// </summary>
    public class kisiDVO
    {
        public string adi { get; set; }
        public string cinsiyeti { get; set; }
        public string dogumTarihi { get; set; }
        public string soyadi { get; set; }
        public long tcKimlikNo { get; set; }
    }
}
