/*
 * Tests the client against a local stub server. Each test starts the stub on a free loopback port,
 * points the client's generated settings at it, and logs in. Contacts are built with
 * InitContactItem and AddValue, written with SyncWithSalesforce, and read back with QueryContact
 * and GetValue. Results are strings: empty on success, an id, or an "Error:"-prefixed fault code.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using SalesForce;
using SalesforceStub;
using Xunit;

public class SalesForceTests : IDisposable
{
    readonly SalesforceServer server;
    readonly SalesForceInterface sf = new CSalesForce();

    public SalesForceTests()
    {
        // Binding to port 0 lets the OS pick a free port, which is then released for the stub to
        // take.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new SalesforceServer(port, "ann@example.com", "secret");
        server.Start();
        // Settings.Default is reached by reflection, and the service URL is replaced with the
        // stub's URL before Login, so every call goes to the stub.
        var settings = (ApplicationSettingsBase)typeof(CSalesForce).Assembly.GetType("SalesForce.Properties.Settings").GetProperty("Default").GetValue(null);
        settings["SalesForce_SforceService_SforceService"] = server.Url;
        // Login returns an empty string on success and the fault code otherwise, as
        // LoginGivesEmptyOrFaultCode shows.
        Assert.Equal("", sf.Login("ann@example.com", "secret"));
    }

    public void Dispose()
    {
        server.Stop();
    }

    string Sync(string id, string lastName, string department, string note)
    {
        sf.InitContactItem();
        // A null id means create, and an existing id means update. lastName goes to 4036,
        // department to 4040 and note to 4070.
        sf.AddValue(0, id);
        sf.AddValue(4036, lastName);
        sf.AddValue(4040, department);
        sf.AddValue(4070, note);
        return sf.SyncWithSalesforce();
    }

    void Read(string id)
    {
        sf.InitContactItem();
        Assert.Equal("", sf.QueryContact(id));
    }

    [Fact]
    public void LoginGivesEmptyOrFaultCode()
    {
        Assert.Equal("INVALID_LOGIN", new CSalesForce().Login("ann@example.com", "wrong"));
    }

    [Fact]
    public void CreateSavesContactWithNoteOrReportsMissingLastName()
    {
        string id = Sync(null, "Baker", "Sales", "met at fair");
        Assert.Equal(18, id.Length);
        Read(id);
        Assert.Equal("Sales", sf.GetValue(4040));
        Assert.Equal("met at fair", sf.GetValue(4070));

        // An empty last name makes the sync return "Error:" plus the fault code instead of an id.
        Assert.Equal("Error:REQUIRED_FIELD_MISSING", Sync(null, "", "Sales", "x"));
    }

    [Fact]
    public void UpdateChangesStoredContactAndNoteOrCreatesForUnknownId()
    {
        string id = Sync(null, "Baker", "Sales", "first");
        Assert.Equal(id, Sync(id, "Baker", "Support", "second"));
        Read(id);
        Assert.Equal("Support", sf.GetValue(4040));
        Assert.Equal("second", sf.GetValue(4070));

        // The stub has no contact with this id, so the sync creates a new one with a fresh "003"
        // id.
        string gone = "003999999999999AAA";
        string created = Sync(gone, "Reyes", "Print", "new");
        Assert.StartsWith("003", created);
        Assert.NotEqual(gone, created);
        Assert.NotEqual(id, created);
    }

    [Fact]
    public void QueryAllContactIdWritesIdsAcrossBatches()
    {
        // Creates 261 contacts, C0 through C260, and keeps the first and last ids.
        string first = Sync(null, "C0", "", "");
        for (int i = 1; i < 260; i++)
            Sync(null, "C" + i, "", "");
        string last = Sync(null, "C260", "", "");
        string file = Path.GetTempFileName();
        Assert.Equal("", sf.QueryAllContactId(file));
        string ids = File.ReadAllText(file);
        File.Delete(file);
        // Ids are written back to back with no separator: 261 × 18 = 4698 characters, in creation
        // order.
        Assert.Equal(261 * 18, ids.Length);
        Assert.StartsWith(first, ids);
        Assert.EndsWith(last, ids);
    }

    [Fact]
    public void QueryContactReadsEveryFieldOrReportsNoRecord()
    {
        int[] fields = { 4034, 4036, 4040, 4041, 4048, 4049, 4051, 4052, 4057, 4062, 4070, 4091, 4092, 4093, 4094, 4095, 4096, 4097, 4098, 4099, 4100 };
        sf.InitContactItem();
        foreach (int field in fields)
            sf.AddValue(field, "v" + field);
        sf.AddValue(4104, "1980-03-07");
        string id = sf.SyncWithSalesforce();

        Read(id);
        foreach (int field in fields)
            Assert.Equal("v" + field, sf.GetValue(field));
        // 4030 is expected to join the values of 4034 and 4036 with a space.
        Assert.Equal("v4034 v4036", sf.GetValue(4030));
        // The date read back has no leading zeros in month and day.
        Assert.Equal("1980-3-7", sf.GetValue(4104));

        Assert.Equal("Error:NO_RECORD", sf.QueryContact("003000000000999AAA"));
        // An id containing a quote and an or-clause must match no record rather than the contact
        // just created.
        Assert.Equal("Error:NO_RECORD", sf.QueryContact(id + "' or Id='" + id));
    }

    [Fact]
    public void LogoutEndsSession()
    {
        Assert.Equal("", sf.Logout());
        // After Logout, calls fail with the session fault instead of querying.
        Assert.Equal("Error:INVALID_SESSION_ID", sf.QueryContact("003000000000001AAA"));
    }
}
