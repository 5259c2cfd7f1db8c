/*
 * Tests GoogleSync against the Google stub by pointing GOOGLE_CONTACTS_STORE at a store file in a
 * fresh temporary folder for each test. Sync builds one contact by calling InitContactItem,
 * AddValue for each field and AddSubFieldToContact, then sends it with SyncWithGoogleContacts and
 * returns what that gives. StoredIds reads the store straight through the stub's ContactsRequest
 * to check what was written. The tests cover the login dialog, inserts, updates, listing of Ids,
 * error strings when the store is locked, a round trip of every field, and dumping an entry as
 * XML.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GoogleContacts;
using Google.Contacts;
using Xunit;

public class GoogleSyncTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "google-" + Guid.NewGuid().ToString("N"));
    readonly GoogleSync google = new GoogleSync();

    public GoogleSyncTests()
    {
        Directory.CreateDirectory(dir);
        // The variable applies to the whole process. The stub reads it on each access to its store
        // path, so setting it here is enough to send every call to this test's file.
        Environment.SetEnvironmentVariable("GOOGLE_CONTACTS_STORE", Path.Combine(dir, "store.xml"));
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GOOGLE_CONTACTS_STORE", null);
        Directory.Delete(dir, true);
    }

    string Sync(string id, string company)
    {
        google.InitContactItem();
        google.AddValue((int)google_contacts_enum.googleid, id);
        google.AddValue((int)google_contacts_enum.lastname, "Baker");
        google.AddValue((int)google_contacts_enum.company, company);
        google.AddSubFieldToContact();
        return google.SyncWithGoogleContacts();
    }

    string[] StoredIds()
    {
        // The stub's Insert ends each Id with 16 hex digits. Keeping the last 16 characters gives
        // the same short form that Sync is expected to return.
        return new ContactsRequest(null).GetContacts().Entries.Select(c => c.Id.Substring(c.Id.Length - 16)).ToArray();
    }

    [Fact]
    public void LoginOpensDialogAndFailsWhenClosed()
    {
        bool shown = false;
        // A Windows Forms timer raises Tick on this thread, so it only fires while messages are
        // being pumped, as they are while the dialog is open during Login. It looks for a visible
        // login dialog every 200 ms, records whether it has an icon and closes it, after which
        // Login is expected to return false.
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms)
                if (form is testgooglecontact.GoogleLoginDlg && form.Visible)
                {
                    shown = form.Icon != null;
                    timer.Stop();
                    form.Close();
                    return;
                }
        };
        timer.Start();
        Assert.False(google.Login());
        Assert.True(shown);
    }

    [Fact]
    public void SyncWithoutIdInsertsContact()
    {
        string id = Sync("", "Baker Tools");
        Assert.Equal(16, id.Length);
        Assert.Equal(new[] { id }, StoredIds());
    }

    [Fact]
    public void SyncWithIdUpdatesThatContact()
    {
        string id = Sync("", "Baker Tools");
        string other = Sync("", "Other Co");
        // Updating returns the same Id. In the stub, Update replaces the entry in place, so store
        // order stays first, then other.
        Assert.Equal(id, Sync(id, "Baker and Sons"));
        Assert.Equal(new[] { id, other }, StoredIds());
        google.QueryContact(id);
        Assert.Equal("Baker and Sons", google.GetValue(BizCardToGoogle.Company));
    }

    [Fact]
    public void QueryAllContactIdAppendsEveryId()
    {
        string first = Sync("", "A");
        string second = Sync("", "B");
        string file = Path.Combine(dir, "ids.txt");
        // The file already holds x, so the Ids are expected to be appended after it, with no
        // separators, in store order.
        File.WriteAllText(file, "x");
        Assert.Equal("", google.QueryAllContactId(file));
        Assert.Equal("x" + first + second, File.ReadAllText(file));
        // A folder that doesn't exist makes the write fail, which is expected to come back as text
        // starting with "Error:".
        Assert.StartsWith("Error:", google.QueryAllContactId(Path.Combine(dir, "missing", "ids.txt")));
    }

    [Fact]
    public void UnreadableStoreGivesErrors()
    {
        string id = Sync("", "Baker Tools");
        // FileShare.None locks the store, so each stub read fails while the stream is open.
        using (new FileStream(Path.Combine(dir, "store.xml"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
        {
            Assert.StartsWith("Error:", google.QueryAllContactId(Path.Combine(dir, "ids.txt")));
            Assert.StartsWith("Error:", google.QueryContact(id));
            Assert.StartsWith("Error:", Sync(id, "Other Co"));
        }
    }

    [Fact]
    public void QueryContactReadsEveryFieldBack()
    {
        // Every field but googleid gets "v" followed by its number, so a field numbered 3 gets
        // "v3". birthday gets a date instead.
        var values = Enum.GetValues(typeof(google_contacts_enum)).Cast<google_contacts_enum>()
            .Where(f => f != google_contacts_enum.googleid)
            .ToDictionary(f => (int)f, f => f == google_contacts_enum.birthday ? "1980-03-07" : "v" + (int)f);
        google.InitContactItem();
        foreach (var pair in values)
            google.AddValue(pair.Key, pair.Value);
        google.AddSubFieldToContact();
        string id = google.SyncWithGoogleContacts();
        // A second contact in the store makes QueryContact pick by Id rather than finding the only
        // entry.
        Sync("", "Other Co");

        google.InitContactItem();
        Assert.Equal("", google.QueryContact(id));
        // Fax and the home page are stored under another rel than GetValue looks for, and
        // AddValue takes no other or personal e-mail.
        int[] notReadBack = { BizCardToGoogle.BusinessFax, BizCardToGoogle.HomeWebsite, BizCardToGoogle.OtherEmail, BizCardToGoogle.PersonalEmail };
        // Each public constant of BizCardToGoogle is looked up in values by its number, so the
        // constants are expected to share numbers with google_contacts_enum.
        foreach (int field in typeof(BizCardToGoogle).GetFields().Select(f => (int)f.GetValue(null)))
            Assert.Equal(notReadBack.Contains(field) ? "" : values[field], google.GetValue(field));
    }

    [Fact]
    public void DumpAtomObjectWritesEntryAsXml()
    {
        string id = Sync("", "Baker Tools");
        google.QueryContact(id);
        Contact contact = new ContactsRequest(null).GetContacts().Entries.Single();
        string file = Path.Combine(dir, "entry.xml");
        GoogleSync.DumpAtomObject(contact.ContactEntry, file);
        string xml = File.ReadAllText(file);
        Assert.Contains(contact.Id, xml);
        // The stub dumps entries through XmlSerializer, so the company appears as the
        // organization's <Name> element.
        Assert.Contains("<Name>Baker Tools</Name>", xml);
    }
}
