// Syncs a contact with Salesforce (here the stand-in server that App.config points at).
// Usage: SalesForceExample <user name> <password>
using System;
using System.IO;
using SalesForce;

class Program
{
    static int Main(string[] args)
    {
        SalesForceInterface sf = new CSalesForce();
        // Login returns an empty string on success and a message otherwise.
        string login = sf.Login(args[0], args[1]);
        Console.WriteLine("Login: " + (login == "" ? "ok" : login));
        if (login != "")
            return 1;

        // The first sync gets an empty id under key 0; its result is printed as the new id and
        // passed back under key 0 for the second sync.
        string id = Sync(sf, "", "Baker Tools", "First note");
        Console.WriteLine("Created: " + id);
        Console.WriteLine("Updated: " + Sync(sf, id, "Baker and Sons", "Changed note"));

        string idFile = Path.GetTempFileName();
        sf.QueryAllContactId(idFile);
        Console.WriteLine("All ids: " + File.ReadAllText(idFile));
        File.Delete(idFile);

        // InitContactItem comes before QueryContact here, as it does before each Sync.
        sf.InitContactItem();
        Console.WriteLine("Query: " + (sf.QueryContact(id) == "" ? "ok" : "failed"));
        // GetValue takes the same numeric field ids that Sync passes to AddValue; 4030 is read
        // here but never set by Sync.
        Console.WriteLine("  Name: " + sf.GetValue(4030) + " | Department: " + sf.GetValue(4040) + " | Phone: " + sf.GetValue(4049));
        Console.WriteLine("  Email: " + sf.GetValue(4062) + " | City: " + sf.GetValue(4092) + " | Birthdate: " + sf.GetValue(4104));
        Console.WriteLine("  Note: " + sf.GetValue(4070));
        Console.WriteLine("Logout: " + (sf.Logout() == "" ? "ok" : "failed"));
        return 0;
    }

    static string Sync(SalesForceInterface sf, string id, string department, string note)
    {
        sf.InitContactItem();
        sf.AddValue(0, id);
        sf.AddValue(4034, "Ann");
        sf.AddValue(4036, "Baker");
        sf.AddValue(4040, department);
        sf.AddValue(4049, "555-0101");
        sf.AddValue(4062, "ann@example.com");
        sf.AddValue(4092, "Denver");
        sf.AddValue(4104, "1980-03-07");
        sf.AddValue(4070, note);
        return sf.SyncWithSalesforce();
    }
}
