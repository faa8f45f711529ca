/*
 * Calls the GetServiceVersions operation of the Actualizacoes web service over SOAP 1.1 and
 * returns its DataTable. The constructor sets the endpoint URL, which MainMod builds from
 * JalridorURL.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Jalridor_GlobalCom.wsActualizacoes
{
    /// <summary>
    /// Cliente SOAP 1.1 do serviço web "Actualizacoes".
    /// </summary>
    [WebServiceBinding(Name = "ActualizacoesSoap", Namespace = "http://tempuri.org/")]
    public class ActualizacoesSoapClient : SoapHttpClientProtocol
    {
        public ActualizacoesSoapClient(string url)
        {
            Url = url;
        }

        [SoapDocumentMethod("http://tempuri.org/GetServiceVersions", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public DataTable GetServiceVersions(int accessCode, string serviceName)
        {
            // Invoke returns the response parts as an array, and the table is its first element.
            return (DataTable)Invoke("GetServiceVersions", new object[] { accessCode, serviceName })[0];
        }
    }
}
