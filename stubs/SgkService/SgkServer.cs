// The work of the SGK stand-in (see Program.cs): it checks the WS-Security user of each request,
// enters, deletes and lists prescriptions (kept in memory while it runs), verifies the CMS
// signature of signed ones, and answers the drug and active-ingredient lists from its data file.
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;

public class SgkServer
{
    private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    private static readonly XNamespace Ns = "http://servisler.ws.gss.sgk.gov.tr";
    private const string Success = "0000";

    // The list elements of ereceteBilgisi (signed content) and the arrays of ereceteDVO they become.
    private static readonly Dictionary<string, (string List, string Item)> Lists = new()
    {
        ["ereceteIlacBilgisi"] = ("ereceteIlacListesi", "ereceteIlacDVO"),
        ["ereceteIlacAciklamaBilgisi"] = ("ereceteIlacAciklamaListesi", "ereceteIlacAciklamaDVO"),
        ["ereceteTaniBilgisi"] = ("ereceteTaniListesi", "ereceteTaniDVO"),
        ["ereceteAciklamaBilgisi"] = ("ereceteAciklamaListesi", "ereceteAciklamaDVO"),
    };

    private record Entry(int Facility, long Doctor, long Patient, XElement Prescription, byte[]? SignedContent);

    private readonly Dictionary<string, string> users;
    private readonly JsonElement data;
    private readonly Dictionary<string, Entry> entries = new();
    private readonly string numberPrefix = string.Concat(Enumerable.Range(0, 3).Select(_ => (char)('A' + Random.Shared.Next(26))));
    private int lastNumber;

    public SgkServer(Dictionary<string, string> users, string dataJson)
    {
        this.users = users;
        data = JsonDocument.Parse(dataJson).RootElement;
    }

    public (int Status, XElement Reply) Handle(XDocument request)
    {
        var token = request.Root?.Element(Soap + "Header")?.Descendants().FirstOrDefault(x => x.Name.LocalName == "UsernameToken");
        var userName = Text(token, "Username");
        if (userName == null || !users.TryGetValue(userName, out var password) || password != Text(token, "Password"))
            return (500, Fault("Kullanıcı adı veya şifre hatalı."));

        var operation = request.Root!.Element(Soap + "Body")?.Elements().FirstOrDefault();
        var message = operation?.Elements().FirstOrDefault() ?? new XElement("empty");
        var name = operation?.Name.LocalName ?? "";
        object[]? answer = name switch
        {
            "ereceteGiris" => Enter(message, message.Elements().FirstOrDefault(x => x.Name.LocalName == "ereceteDVO"), null),
            "imzaliEreceteGiris" => EnterSigned(message),
            "ereceteSil" => Delete(message),
            "imzaliEreceteSil" => DeleteSigned(message),
            "ereceteListeSorgu" => List(message),
            _ when name.EndsWith("IlacListesiSorgula") => Rows("ilacListesi", "ilacDVO", name[..^"IlacListesiSorgula".Length]),
            _ when name.EndsWith("ListesiSorgula") => Rows("etkinMaddeListesi", "etkinMaddeDVO", name[..^"ListesiSorgula".Length]),
            _ => null,
        };
        if (answer == null)
            return (500, Fault("Bilinmeyen işlem: " + name));
        return (200, Envelope(E(name + "Response", E("return", answer))));
    }

    private object[] Enter(XElement message, XElement? prescription, byte[]? signedContent)
    {
        int.TryParse(Text(message, "tesisKodu"), out var facility);
        long.TryParse(Text(message, "doktorTcKimlikNo"), out var doctor);
        long.TryParse(Text(prescription, "tcKimlikNo"), out var patient);
        if (prescription == null)
            return Result("1000", "Reçete bilgisi bulunamadı.");
        if (facility <= 0)
            return Result("1001", "Tesis kodu hatalı.");
        if (!IsIdentityNumber(doctor))
            return Result("1002", "Doktor T.C. kimlik numarası hatalı.");
        if (!IsIdentityNumber(patient))
            return Result("1003", "Hasta T.C. kimlik numarası hatalı.");
        if (!prescription.Descendants().Any(x => x.Name.LocalName == "ereceteIlacDVO"))
            return Result("1004", "Reçetede en az bir ilaç bulunmalıdır.");

        var stored = new XElement(Ns + "ereceteDVO", prescription.Elements());
        foreach (var list in new[] { "ereceteIlacListesi", "ereceteTaniListesi", "ereceteAciklamaListesi" })
            if (stored.Element(Ns + list) == null)
                stored.Add(E(list));
        lock (entries)
        {
            var number = numberPrefix + (++lastNumber).ToString("D4");
            stored.SetElementValue(Ns + "ereceteNo", number);
            entries[number] = new Entry(facility, doctor, patient, stored, signedContent);
        }
        return Result(Success, "Reçete kaydedildi.").Append(stored).ToArray();
    }

    private object[] EnterSigned(XElement message)
    {
        var content = SignedContent(Text(message, "imzaliErecete"));
        if (content == null)
            return Result("2001", "E-imza doğrulanamadı.");
        var ereceteBilgisi = XDocument.Load(new MemoryStream(content)).Root!;
        return Enter(message, FromSignedContent(ereceteBilgisi, "ereceteDVO"), content);
    }

    private object[] Delete(XElement message)
    {
        var number = Text(message, "ereceteNo");
        return Remove(message, (entryNumber, entry) => entryNumber == number);
    }

    private object[] DeleteSigned(XElement message)
    {
        var content = SignedContent(Text(message, "imzaliEreceteSil"));
        if (content == null)
            return Result("2001", "E-imza doğrulanamadı.");
        return Remove(message, (entryNumber, entry) => entry.SignedContent != null && entry.SignedContent.SequenceEqual(content));
    }

    /// <summary>Removes the matching prescription that the message's facility and doctor entered.</summary>
    private object[] Remove(XElement message, Func<string, Entry, bool> match)
    {
        lock (entries)
        {
            var number = entries.FirstOrDefault(x => match(x.Key, x.Value)
                && x.Value.Facility.ToString() == Text(message, "tesisKodu") && x.Value.Doctor.ToString() == Text(message, "doktorTcKimlikNo")).Key;
            if (number == null)
                return Result("3001", "Silinecek reçete bulunamadı.");
            entries.Remove(number);
        }
        return Result(Success, "Reçete silindi.");
    }

    private object[] List(XElement message)
    {
        long.TryParse(Text(message, "hastaTcKimlikNo"), out var patient);
        lock (entries)
            return new object[] { E("ereceteListesi", entries.Values.Where(x => x.Patient == patient).Select(x => new XElement(x.Prescription))) };
    }

    private object[] Rows(string listName, string itemName, string key)
    {
        var rows = data.TryGetProperty(key, out var found) ? found.EnumerateArray().ToList() : new List<JsonElement>();
        return new object[]
        {
            E(listName, rows.Select(row => E(itemName, row.EnumerateObject().Select(field =>
                E(field.Name, field.Value.ValueKind == JsonValueKind.String ? field.Value.GetString() : field.Value.GetRawText())))))
        };
    }

    /// <summary>The content of a signed message: the UTF-8 bytes of the Base64 text of a CMS
    /// SignedData, whose signature must verify; null when it does not.</summary>
    private static byte[]? SignedContent(string? base64Message)
    {
        try
        {
            var cms = new SignedCms();
            cms.Decode(Convert.FromBase64String(Encoding.UTF8.GetString(Convert.FromBase64String(base64Message ?? ""))));
            cms.CheckSignature(true);
            return cms.ContentInfo.Content;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>ereceteBilgisi (the signed XML) in the shape of ereceteDVO.</summary>
    private static XElement FromSignedContent(XElement source, string name)
    {
        var target = E(name);
        foreach (var child in source.Elements())
        {
            var local = child.Name.LocalName;
            if (Lists.TryGetValue(local, out var list))
            {
                var wrapper = target.Element(Ns + list.List);
                if (wrapper == null)
                    target.Add(wrapper = E(list.List));
                wrapper.Add(FromSignedContent(child, list.Item));
            }
            else if (local == "kisiBilgisi")
                target.Add(FromSignedContent(child, "kisiDVO"));
            else
                target.Add(E(local, child.Value));
        }
        return target;
    }

    /// <summary>A T.C. identity number: 11 digits, not starting with 0, with its two check digits.</summary>
    private static bool IsIdentityNumber(long number)
    {
        var d = number.ToString().Select(c => c - '0').ToArray();
        return d.Length == 11 && d[0] != 0
            && ((d[0] + d[2] + d[4] + d[6] + d[8]) * 7 - (d[1] + d[3] + d[5] + d[7])) % 10 == d[9]
            && d.Take(10).Sum() % 10 == d[10];
    }

    private static string? Text(XElement? parent, string name) => parent?.Elements().FirstOrDefault(x => x.Name.LocalName == name)?.Value;

    private static object[] Result(string code, string message) => new object[] { E("sonucKodu", code), E("sonucMesaji", message) };

    private static XElement E(string name, params object?[] content) => new(Ns + name, content);

    private static XElement Envelope(XElement body) => new(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body));

    private static XElement Fault(string text) =>
        Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", text)));
}
