/*
 * Runs the local version-check service on a free loopback port, reading a temporary data file. The
 * test then calls the program's SOAP proxy and checks all four latest-version answers. It also
 * checks that an edit to the file shows on the next call, and that an unknown application comes
 * back as a fault naming it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using FenteTro.LatestVersionWebService;
using Xunit;

namespace FenteTro.Tests
{
    /// <summary>
    /// The update check's calls, through the program's own proxy, against the version-check
    /// stand-in on a free port of this machine.
    /// </summary>
    public class VersionCheckTests
    {
        [Fact]
        public void ProxyReadsTheLatestVersionAndAFaultForAnUnknownApplication()
        {
            using (TestFolder disk = new TestFolder())
            {
                string data = Path.Combine(disk.Root, "versions.txt");
                // Find skips the '#' line and takes the line whose five tab-separated fields start
                // with the name; the ampersand checks that XML escaping survives both directions.
                File.WriteAllText(data, "# name, version, date, comment, URL\nPhoto App\t2.1.0\t2026-11-30\tFixes & more.\thttp://example.com/get\n");
                // Port 0 lets the system choose a free port; the probe is stopped at once so the
                // service can listen on that port.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Stubs.VersionCheckService service = new Stubs.VersionCheckService(port, data);
                service.Start();
                try
                {
                    // The service dispatches on the SOAP body's element name, not on this path,
                    // since its listener takes any path under the port.
                    ServiceSoapClient client = new ServiceSoapClient(new BasicHttpBinding(), new EndpointAddress("http://localhost:" + port + "/VersionCheck/Service.asmx"));

                    Assert.Equal("2.1.0", client.LatestVersionNumber("Photo App"));
                    // The service writes the date without a time zone, so the proxy reads it back
                    // as midnight of that day.
                    Assert.Equal(new DateTime(2026, 11, 30), client.LatestVersionDate("Photo App"));
                    Assert.Equal("Fixes & more.", client.LatestVersionComment("Photo App"));
                    Assert.Equal("http://example.com/get", client.LatestVersionURL("Photo App"));

                    // Answer rereads the data file on every request, so the new version is
                    // expected without restarting the service.
                    File.WriteAllText(data, "Photo App\t3.0.0\t2026-12-01\tNew.\thttp://example.com/get\n");
                    Assert.Equal("3.0.0", client.LatestVersionNumber("Photo App"));

                    // Find throws for the missing name and Answer returns it as a SOAP fault with
                    // status 500 and the message as faultstring.
                    FaultException fault = Assert.Throws<FaultException>(() => client.LatestVersionNumber("Other App"));
                    Assert.Contains("Other App", fault.Message);
                }
                finally
                {
                    // Closing the listener makes GetContext throw, which ends the background Serve
                    // loop.
                    service.Stop();
                }
            }
        }
    }
}
