// Stand-in for the board's network stack (GHIElectronics.NETMF.Net and its NetworkInformation) as
// the board program calls it. The HTTP work is handed on to System.Net: the listener serves on
// 127.0.0.1, never on the fixed address that the program gives the board.
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.SPOT.Hardware;

namespace GHIElectronics.NETMF.Net
{
    public static class WIZnet_W5100
    {
        /// <summary>
        /// The empty body sets nothing up. On the board, this call brings up the W5100 Ethernet
        /// chip on the given SPI module and pins.
        /// </summary>
        public static void Enable(SPI.SPI_module spi, Cpu.Pin cs, Cpu.Pin reset, bool isActiveLow)
        {
        }
    }

    public class HttpListener
    {
        private System.Net.HttpListener listener = new System.Net.HttpListener();

        public HttpListener(string prefix, int port)
        {
            listener.Prefixes.Add(prefix + "://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
        }

        public HttpListenerContext GetContext()
        {
            return new HttpListenerContext(listener.GetContext());
        }
    }

    public class HttpListenerContext
    {
        public HttpListenerContext(System.Net.HttpListenerContext context)
        {
            Request = new HttpListenerRequest(context.Request);
            Response = context.Response;
        }

        public HttpListenerRequest Request { get; private set; }

        public System.Net.HttpListenerResponse Response { get; private set; }

        public void Close()
        {
            Response.Close();
        }
    }

    public class HttpListenerRequest
    {
        public HttpListenerRequest(System.Net.HttpListenerRequest request)
        {
            RawUrl = request.RawUrl;
            HttpMethod = request.HttpMethod;
            InputStream = new MemoryStream();
            request.InputStream.CopyTo(InputStream);
            InputStream.Position = 0;
        }

        public string RawUrl { get; private set; }

        public string HttpMethod { get; private set; }

        public Stream InputStream { get; private set; }
    }

    public static class WebRequest
    {
        public static HttpWebRequest Create(string uri)
        {
            return new HttpWebRequest(uri);
        }
    }

    public class HttpWebRequest : IDisposable
    {
        private string uri;
        private MemoryStream body = new MemoryStream();

        public HttpWebRequest(string uri)
        {
            this.uri = uri;
            Headers = new System.Net.WebHeaderCollection();
        }

        public string Method { get; set; }

        public string ContentType { get; set; }

        public long ContentLength { get; set; }

        public int Timeout { get; set; }

        public System.Net.WebHeaderCollection Headers { get; private set; }

        public Stream GetRequestStream()
        {
            return body;
        }

        public HttpWebResponse GetResponse()
        {
            using (HttpClient client = new HttpClient())
            {
                client.Timeout = TimeSpan.FromMilliseconds(Timeout);
                HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(Method), uri);
                message.Content = new ByteArrayContent(body.ToArray());
                message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(ContentType);
                foreach (string name in Headers)
                {
                    message.Headers.TryAddWithoutValidation(name, Headers[name]);
                }
                return new HttpWebResponse(client.Send(message));
            }
        }

        public void Dispose()
        {
        }
    }

    public class HttpWebResponse : IDisposable
    {
        private HttpResponseMessage response;

        public HttpWebResponse(HttpResponseMessage response)
        {
            this.response = response;
            Headers = new System.Net.WebHeaderCollection();
            foreach (var header in response.Headers)
            {
                Headers.Add(header.Key, string.Join(",", header.Value));
            }
        }

        public System.Net.HttpStatusCode StatusCode
        {
            get { return response.StatusCode; }
        }

        public System.Net.WebHeaderCollection Headers { get; private set; }

        public void Close()
        {
            response.Dispose();
        }

        public void Dispose()
        {
            response.Dispose();
        }
    }

    public class IPAddress : System.Net.IPAddress
    {
        public IPAddress(byte[] address) : base(address)
        {
        }
    }
}

namespace GHIElectronics.NETMF.Net.NetworkInformation
{
    public static class NetworkInterface
    {
        public static byte[] IPAddress { get; private set; }

        public static byte[] SubnetMask { get; private set; }

        public static byte[] GatewayAddress { get; private set; }

        public static byte[] DnsServer { get; private set; }

        /// <summary>
        /// The MAC address is ignored, and the other addresses are only stored. On the board, this
        /// call configures the interface with the static address and MAC.
        /// </summary>
        public static void EnableStaticIP(byte[] ipAddress, byte[] subnetMask, byte[] gatewayAddress, byte[] macAddress)
        {
            IPAddress = ipAddress;
            SubnetMask = subnetMask;
            GatewayAddress = gatewayAddress;
        }

        public static void EnableStaticDns(byte[] dnsServers)
        {
            DnsServer = dnsServers;
        }
    }
}
