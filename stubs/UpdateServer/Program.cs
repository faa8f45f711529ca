// Stand-in for the update server, which these machines can't reach. On 127.0.0.1 it answers the
// SOAP 1.1 operation GetServiceVersions of Actualizacoes.asmx from <folder>/versions.txt (one line a
// service: name;ServiceVersion;ParentMinVersion), with the row of the name asked for, or none, as a
// DataTable; and it serves the files of <folder> by name to GET, for the download of the installer.
// Usage: UpdateServerStandIn <port> <folder>
using System.Data;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

if (args.Length != 2)
{
    Console.Error.WriteLine("usage: UpdateServerStandIn <port> <folder>");
    return 2;
}
string folder = args[1];
XNamespace tempuri = "http://tempuri.org/";

var listener = new HttpListener();
listener.Prefixes.Add(String.Format("http://127.0.0.1:{0}/", args[0]));
listener.Start();
Console.WriteLine("UpdateServerStandIn listening on http://127.0.0.1:{0}/", args[0]);
while (true)
{
    HttpListenerContext context = await listener.GetContextAsync();
    HttpListenerResponse response = context.Response;
    string file = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
    if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath.EndsWith("/Actualizacoes.asmx", StringComparison.OrdinalIgnoreCase))
    {
        string name = (string)XDocument.Load(context.Request.InputStream).Descendants(tempuri + "serviceName").FirstOrDefault() ?? "";
        var table = new DataTable("ServiceVersions");
        table.Columns.Add("ServiceName");
        table.Columns.Add("ServiceVersion");
        table.Columns.Add("ParentMinVersion");
        foreach (string line in File.ReadAllLines(Path.Combine(folder, "versions.txt")))
        {
            string[] fields = line.Split(';');
            if (fields.Length == 3 && fields[0] == name)
                table.Rows.Add(fields);
        }
        response.ContentType = "text/xml; charset=utf-8";
        using (XmlWriter w = XmlWriter.Create(response.OutputStream))
        {
            w.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
            w.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
            w.WriteStartElement("GetServiceVersionsResponse", tempuri.NamespaceName);
            w.WriteStartElement("GetServiceVersionsResult", tempuri.NamespaceName);
            ((IXmlSerializable)table).WriteXml(w);
            w.WriteEndDocument();
        }
    }
    else if (context.Request.HttpMethod == "GET" && File.Exists(file))
    {
        using (FileStream content = File.OpenRead(file))
            content.CopyTo(response.OutputStream);
    }
    else
    {
        response.StatusCode = 404;
    }
    response.Close();
}
