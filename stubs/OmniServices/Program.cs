// Stand-in for the vendor's OmniGeneral and OmniUserService WCF services, which can't be had here.
// It speaks as much SOAP 1.2 and WS-SecureConversation as the .NET WCF client of src/ needs:
// it issues and cancels the security-context token for the user name given, answers GetData with
// the DES-encrypted address of its own user service, and ProcessData with what the call carried.
// Usage: dotnet run --project stubs/OmniServices -- <key> <iv> <lowest version>
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

string key = args[0], iv = args[1];
int lowestVersion = int.Parse(args[2]);
var users = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();

XNamespace s = "http://www.w3.org/2003/05/soap-envelope", a = "http://www.w3.org/2005/08/addressing",
    o = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd",
    u = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd",
    t = "http://schemas.xmlsoap.org/ws/2005/02/trust", c = "http://schemas.xmlsoap.org/ws/2005/02/sc",
    tem = "http://tempuri.org/", arr = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";

var app = WebApplication.Create();

app.MapPost("/WCFServices/{service}", async (HttpContext ctx) =>
{
    var request = await XDocument.LoadAsync(ctx.Request.Body, LoadOptions.None, ctx.RequestAborted);
    string action = request.Descendants(a + "Action").First().Value;
    var body = request.Descendants(s + "Body").First();
    string Value(XName name) => body.Descendants(name).First().Value;
    string session = request.Descendants(c + "Identifier").FirstOrDefault()?.Value ?? "";
    XElement reply;
    switch (action)
    {
        case "http://schemas.xmlsoap.org/ws/2005/02/trust/RST/SCT":
            string id = "urn:uuid:" + Guid.NewGuid();
            users[id] = request.Descendants(o + "Username").First().Value;
            reply = new XElement(t + "RequestSecurityTokenResponse",
                new XElement(t + "RequestedSecurityToken", new XElement(c + "SecurityContextToken",
                    new XAttribute(u + "Id", "uuid-" + Guid.NewGuid()), new XElement(c + "Identifier", id))),
                new XElement(t + "RequestedProofToken", new XElement(t + "ComputedKey", t.NamespaceName + "/CK/PSHA1")),
                new XElement(t + "Entropy", new XElement(t + "BinarySecret", Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)))));
            break;
        case "http://schemas.xmlsoap.org/ws/2005/02/trust/RST/SCT/Cancel":
            users.TryRemove(session, out _);
            reply = new XElement(t + "RequestSecurityTokenResponse", new XElement(t + "RequestedTokenCancelled"));
            break;
        case "http://tempuri.org/IOmniGeneral/GetData":
            string address = $"https://{ctx.Request.Host}/WCFServices/OmniUserService.svc";
            reply = new XElement(tem + "GetDataResponse", new XElement(tem + "GetDataResult",
                int.Parse(Value(tem + "value")) < lowestVersion ? "" : Encrypt(address)));
            break;
        case "http://tempuri.org/IOmniUserService/ProcessData":
            string user = users[session];
            reply = new XElement(tem + "ProcessDataResponse", new XElement(tem + "ProcessDataResult",
                new XAttribute(XNamespace.Xmlns + "b", arr),
                new XElement(arr + "string", "user=" + user),
                new XElement(arr + "string", "login=" + Value(tem + "l")),
                new XElement(arr + "string", "mode=" + Value(tem + "mode"))));
            break;
        default:
            return Results.BadRequest();
    }
    string replyAction = action.Replace("/RST/", "/RSTR/") + (action.StartsWith(tem.NamespaceName) ? "Response" : "");
    var envelope = new XElement(s + "Envelope",
        new XElement(s + "Header",
            new XElement(a + "Action", new XAttribute(s + "mustUnderstand", 1), replyAction),
            new XElement(o + "Security", new XAttribute(s + "mustUnderstand", 1),
                new XElement(u + "Timestamp", new XAttribute(u + "Id", "_0"),
                    new XElement(u + "Created", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")),
                    new XElement(u + "Expires", DateTime.UtcNow.AddMinutes(5).ToString("yyyy-MM-ddTHH:mm:ss.fffZ"))))),
        new XElement(s + "Body", reply));
    return Results.Text(envelope.ToString(SaveOptions.DisableFormatting), "application/soap+xml; charset=utf-8");
});

app.Run("https://localhost:5443");

string Encrypt(string text)
{
    using var des = DES.Create();
    byte[] plain = Encoding.ASCII.GetBytes(text);
    return Convert.ToBase64String(des.CreateEncryptor(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(iv))
        .TransformFinalBlock(plain, 0, plain.Length));
}
