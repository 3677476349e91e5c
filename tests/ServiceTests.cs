/*
 * Drives Service against the stub web service the way COM+ drives a pooled subscriber. One test
 * starts the stub on a free loopback port and expects both messages to arrive there in order, with
 * every CanBePooled returning true. The other points the construction string at a port with no
 * listener and expects WebException.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Example;
using WelvaLix.SubscriberLogMsg;
using Xunit;

public class ServiceTests
{
    static string UrlWhereNothingListens()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        // Binding port 0 lets the system pick a free port, which is read back from LocalEndpoint
        // once the listener has started.
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return "http://localhost:" + port + "/WebServiceLogMsg/";
    }

    [Fact]
    public void DeliversEachMessageToTheUrlOfTheConstructionStringAsAPooledObject()
    {
        string prefix = UrlWhereNothingListens();
        StringWriter received = new StringWriter();
        WebServiceLogMsg.WebServiceLogMsg.Start(prefix, received);
        Service service = new Service();
        service.Construct(new ConstructionString { ConstructString = prefix + "Service.asmx" });

        bool pooled = true;
        foreach (string[] e in new[] { new[] { "T-1", "disk full" }, new[] { "T-2", "backup done" } })
        {
            service.Activate();
            service.WriteLogMsg(e[0], e[1]);
            service.Deactivate();
            // With &=, a false return from any single round fails the assertion, not only one from
            // the last round.
            pooled &= service.CanBePooled();
        }

        Assert.True(pooled);
        Assert.Equal("WriteLogMsg ticket=T-1 msg=disk full" + Environment.NewLine +
            "WriteLogMsg ticket=T-2 msg=backup done" + Environment.NewLine, received.ToString());
    }

    [Fact]
    public void WriteLogMsgThrowsWhenNothingListensAtTheUrl()
    {
        Service service = new Service();
        service.Construct(new ConstructionString { ConstructString = UrlWhereNothingListens() + "Service.asmx" });

        Assert.Throws<WebException>(() => service.WriteLogMsg("T-1", "disk full"));
    }
}
