/*
 * Client of the SGK helper service (saglikTesisiYardimciIslemleriWS): the drug lists of each
 * prescription colour and the active-ingredient lists, with the message fields that
 * UtilityOperationWs and DrugMapper use. Same message style as the prescription service.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace BelteNo.WsUtilityOperation
{
    /// <summary>
    /// As in the prescription contract, requests carry an empty SOAP action, any reply action is
    /// accepted, each result is read from an element named return, and the DVOs below go through
    /// XmlSerializer by property name.
    /// </summary>
    [ServiceContract(Namespace = Sgk.Namespace)]
    [XmlSerializerFormat]
    public interface SaglikTesisiYardimciIslemleri
    {
        /// <summary>
        /// All fourteen drug-list operations take ilacListesiSorguIstekDVO and return
        /// ilacListesiSorguCevapDVO, so one request object can be sent to each in turn;
        /// UtilityOperationBL.GetAllDrugList builds a single request and reuses it for fourteen
        /// calls.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO aktifIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        /// <summary>
        /// Each drug-list operation comes paired with a Yurtdisi variant that has the same request
        /// and reply types; only the operation name differs.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO aktifYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        /// <summary>
        /// The kirmizi, mor, normal, turuncu and yesil pairs, plus the aktif and pasif pairs, make
        /// up the seven pairs of identical shape.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO kirmiziReceteIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO kirmiziReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO morReceteIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO morReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO normalReceteIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO normalReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        /// <summary>
        /// pasif lists share the reply type with the aktif ones, so nothing in ilacDVO tells which
        /// list an item came from; UtilityOperationBL records that through the EDrugType it passes
        /// to DrugMapper.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO pasifIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO pasifYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO turuncuReceteIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO turuncuReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO yesilReceteIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        ilacListesiSorguCevapDVO yesilReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO);

        /// <summary>
        /// Active-ingredient lists use their own request, carrying only facility and doctor numbers
        /// and no islemTarihi.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        etkinMaddeListesiSorguCevapDVO etkinMaddeListesiSorgula(etkinMaddeListesiSorguIstekDVO etkinMaddeListesiSorguIstekDVO);

        /// <summary>
        /// Same messages as etkinMaddeListesiSorgula; only the operation name differs.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        etkinMaddeListesiSorguCevapDVO yurtdisiIlacEtkinMaddeListesiSorgula(etkinMaddeListesiSorguIstekDVO etkinMaddeListesiSorguIstekDVO);

        /// <summary>
        /// Its request and reply types subclass the plain etkinMadde ones without adding members,
        /// so they carry the same fields under distinct CLR types.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*")]
        [return: MessageParameter(Name = "return")]
        etkinMaddeSutListesiSorguCevapDVO etkinMaddeSutListesiSorgula(etkinMaddeSutListesiSorguIstekDVO etkinMaddeSutListesiSorguIstekDVO);
    }

    /// <summary>
    /// Thin client: every method forwards its argument to ClientBase.Channel and returns the reply
    /// as is, adding no checks, retries or caching.
    /// </summary>
    public class SaglikTesisiYardimciIslemleriClient : ClientBase<SaglikTesisiYardimciIslemleri>, SaglikTesisiYardimciIslemleri
    {
        /// <summary>
        /// Binding and endpoint come only from this constructor, so the caller chooses address and
        /// security settings.
        /// </summary>
        public SaglikTesisiYardimciIslemleriClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public ilacListesiSorguCevapDVO aktifIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.aktifIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO aktifYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.aktifYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO kirmiziReceteIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.kirmiziReceteIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO kirmiziReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.kirmiziReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO morReceteIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.morReceteIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO morReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.morReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO normalReceteIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.normalReceteIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO normalReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.normalReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO pasifIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.pasifIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO pasifYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.pasifYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO turuncuReceteIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.turuncuReceteIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO turuncuReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.turuncuReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO yesilReceteIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.yesilReceteIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public ilacListesiSorguCevapDVO yesilReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO ilacListesiSorguIstekDVO) => Channel.yesilReceteYurtdisiIlacListesiSorgula(ilacListesiSorguIstekDVO);

        public etkinMaddeListesiSorguCevapDVO etkinMaddeListesiSorgula(etkinMaddeListesiSorguIstekDVO etkinMaddeListesiSorguIstekDVO) => Channel.etkinMaddeListesiSorgula(etkinMaddeListesiSorguIstekDVO);

        public etkinMaddeListesiSorguCevapDVO yurtdisiIlacEtkinMaddeListesiSorgula(etkinMaddeListesiSorguIstekDVO etkinMaddeListesiSorguIstekDVO) => Channel.yurtdisiIlacEtkinMaddeListesiSorgula(etkinMaddeListesiSorguIstekDVO);

        public etkinMaddeSutListesiSorguCevapDVO etkinMaddeSutListesiSorgula(etkinMaddeSutListesiSorguIstekDVO etkinMaddeSutListesiSorguIstekDVO) => Channel.etkinMaddeSutListesiSorgula(etkinMaddeSutListesiSorguIstekDVO);
    }

    /// <summary>
    /// doktorTcKimlikNo and tesisKodu are filled from SgkUserDto; islemTarihi is text, which
    /// UtilityOperationBL sets to the local date in dd.MM.yyyy form.
    /// </summary>
    public class ilacListesiSorguIstekDVO
    {
        public long doktorTcKimlikNo { get; set; }
        public int tesisKodu { get; set; }
        public string islemTarihi { get; set; }
    }

    /// <summary>
    /// ilacListesi stays null when the reply has no list element; UtilityOperationBL passes it
    /// straight to ToList, which throws ArgumentNullException on null.
    /// </summary>
    public class ilacListesiSorguCevapDVO
    {
        public ilacDVO[] ilacListesi { get; set; }
    }

    /// <summary>
    /// barkod is a long and sgkIlacKodu an int; the three amounts are doubles, so fractional doses
    /// and package sizes keep their fraction.
    /// </summary>
    public class ilacDVO
    {
        public long barkod { get; set; }
        public string ilacAdi { get; set; }
        public int sgkIlacKodu { get; set; }
        public double tekDozMiktari { get; set; }
        public double ambalajMiktari { get; set; }
        public double kutuBirimMiktari { get; set; }
    }

    /// <summary>
    /// Both numbers are value types, so they are always sent, as 0 if SgkUserDto leaves them unset.
    /// </summary>
    public class etkinMaddeListesiSorguIstekDVO
    {
        public int tesisKodu { get; set; }
        public long doktorTcKimlikNo { get; set; }
    }

    /// <summary>
    /// etkinMaddeListesi, like ilacListesi, is null when the reply carries no list element.
    /// </summary>
    public class etkinMaddeListesiSorguCevapDVO
    {
        public etkinMaddeDVO[] etkinMaddeListesi { get; set; }
    }

    /// <summary>
    /// Empty subclass: serializes the same two fields as its base under its own type.
    /// </summary>
    public class etkinMaddeSutListesiSorguIstekDVO : etkinMaddeListesiSorguIstekDVO
    {
    }

    /// <summary>
    /// Empty subclass of the plain reply, read through the same etkinMaddeListesi member.
    /// </summary>
    public class etkinMaddeSutListesiSorguCevapDVO : etkinMaddeListesiSorguCevapDVO
    {
    }

    /// <summary>
    /// All four members, icerikMiktari included, are strings, so amounts are kept as text exactly
    /// as received.
    /// </summary>
    public class etkinMaddeDVO
    {
        public string kodu { get; set; }
        public string adi { get; set; }
        public string icerikMiktari { get; set; }
        public string formu { get; set; }
    }
}
