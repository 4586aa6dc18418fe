/*
 * Self-hosts Nancy on a fixed loopback address through one static NancyHost that every WebServer
 * instance shares. Start creates the host only if none exists, and Stop clears it so a later Start
 * can create a fresh one. IsPortAlreadyHost looks for an established TCP connection on the port
 * and, failing that, tries to connect.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Nancy.Hosting.Self;

namespace Syvotix.MedicalExamination.Agent
{
    public class WebServer
    {
        public static NancyHost NancyHost { get; set; }

        public static readonly string BaseAddress = "http://127.0.0.1:20155";

        public void Start()
        {
            // CreateAutomatically asks Nancy to add the URL reservation itself when it is missing.
            var config = new HostConfiguration
            {
                UnhandledExceptionCallback = HandleNancyException,
                UrlReservations = new UrlReservations() { CreateAutomatically = true }
            };

            // The config is built first, but an existing host makes Start return early, so
            // repeated calls keep the single host.
            if (NancyHost != null) return;

            NancyHost = new NancyHost(config, new Uri($"{BaseAddress}/"));
            NancyHost.Start();
        }

        /// <summary>
        /// Nancy passes unhandled host exceptions here, and they are discarded.
        /// </summary>
        void HandleNancyException(Exception ex)
        {

        }

        public void Stop()
        {
            if (NancyHost != null)
                NancyHost.Stop();
            NancyHost = null;
        }

        /// <summary>
        /// eReçete uygulamasının Syvotix Health Agent versiyonu için portu dinlemekte olup olmadığını arar.
        /// </summary>
        public static bool IsPortAlreadyHost()
        {
            var serverAddress = new Uri(BaseAddress);
            var host = serverAddress.Host;
            var port = serverAddress.Port;

            var properties = IPGlobalProperties.GetIPGlobalProperties();
            TcpConnectionInformation[] tcpConnInfoArray = properties.GetActiveTcpConnections();
            // Only established connections whose local port is 20155 count; otherwise a real
            // connect attempt decides the result.
            return tcpConnInfoArray.Any(x => x.LocalEndPoint.Port == port && x.State == TcpState.Established) || ReCheckActiveConnection(port, host);
        }

        /// <summary>
        /// <code>IsPortAlreadyHost</code> metodu içerisinde port açılıp açılmadığı kontrol edildikten sonra, yeniden port bağlantısı yapılıp doğrulama yapmaktadır.
        /// </summary>
        static bool ReCheckActiveConnection(int port, string host = "127.0.0.1")
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                try
                {
                    // A successful connect means something is listening on the port.
                    socket.Connect(host, port);
                    return true;
                }
                catch (SocketException ex)
                {
                    // Only a refused connection means the port is free; any other socket error
                    // counts as in use.
                    return ex.SocketErrorCode != SocketError.ConnectionRefused;
                }
            }
        }
    }
}
