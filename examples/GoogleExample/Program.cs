// Syncs contacts with the Google Contacts stand-in (store: GOOGLE_CONTACTS_STORE, else the temp folder).
// Usage: GoogleExample          adds two contacts, lists all ids, reads one back, changes it and syncs it again
//        GoogleExample login    opens the sign-in dialog (run under xvfb-run) and prints the result
using System;
using System.IO;
using GoogleContacts;

class Program
{
    static void Main(string[] args)
    {
        // Used only through the interface, the same members a COM client sees.
        GoogleContactsInterface google = new GoogleSync();
        if (args.Length > 0 && args[0] == "login")
        {
            Console.WriteLine("Login: " + google.Login());
            return;
        }

        // An empty googleid asks for a new contact; the sync result kept here is later passed to
        // QueryContact and back as the googleid, so it serves as the new contact's id.
        string first = Add(google, "", "Ann", "Baker", "Baker Tools", "555-0101");
        Add(google, "", "Tom", "Reyes", "Reyes Print", "555-0102");

        // GetTempFileName creates an empty file, and its path is what QueryAllContactId is given
        // to write the ids into.
        string idFile = Path.GetTempFileName();
        google.QueryAllContactId(idFile);
        Console.WriteLine("ids: " + File.ReadAllText(idFile));

        Print(google, first);
        // Passing the first id targets that contact instead of adding a third; only company and
        // phone change.
        Console.WriteLine("synced again: " + Add(google, first, "Ann", "Baker", "Baker and Sons", "555-0199"));
        Print(google, first);

        // Deleted first, so a second query that wrote nothing would make ReadAllText throw instead
        // of showing the first list again.
        File.Delete(idFile);
        google.QueryAllContactId(idFile);
        Console.WriteLine("ids: " + File.ReadAllText(idFile));
        File.Delete(idFile);
    }

    static string Add(GoogleContactsInterface google, string id, string firstName, string lastName, string company, string phone)
    {
        // Each contact is built in this order: InitContactItem, the AddValue calls,
        // AddSubFieldToContact, then SyncWithGoogleContacts.
        google.InitContactItem();
        google.AddValue((int)google_contacts_enum.googleid, id);
        google.AddValue((int)google_contacts_enum.firstname, firstName);
        google.AddValue((int)google_contacts_enum.lastname, lastName);
        google.AddValue((int)google_contacts_enum.company, company);
        google.AddValue((int)google_contacts_enum.businessphone, phone);
        google.AddValue((int)google_contacts_enum.businesscity, "Denver");
        google.AddSubFieldToContact();
        string result = google.SyncWithGoogleContacts();
        Console.WriteLine("synced " + firstName + " " + lastName + ": " + result);
        return result;
    }

    static void Print(GoogleContactsInterface google, string id)
    {
        google.QueryContact(id);
        // BizCardToGoogle's constants equal the enum values passed to AddValue, so each field is
        // read back under the id it was written with.
        Console.WriteLine("contact " + id + ": " + google.GetValue(BizCardToGoogle.FirstName) + " " +
            google.GetValue(BizCardToGoogle.LastName) + ", " + google.GetValue(BizCardToGoogle.Company) + ", " +
            google.GetValue(BizCardToGoogle.BusinessPhone) + ", " + google.GetValue(BizCardToGoogle.BusinessCity));
    }
}
