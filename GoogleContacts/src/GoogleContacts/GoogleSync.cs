/*
 * Connects a COM caller to a user's Google Contacts through the GData client library. Login runs
 * an OAuth2 authorization in a dialog and keeps the resulting parameters, and every later request
 * reuses them. To push a card, the caller runs InitContactItem, feeds fields through AddValue
 * keyed by google_contacts_enum, optionally calls AddSubFieldToContact, then calls
 * SyncWithGoogleContacts, which updates the contact whose id was given or else inserts a new one.
 * To pull a card, QueryContact replaces the working contact with a fetched one and GetValue reads
 * its fields one at a time. Results come back as strings, failures mostly as Error: text, and
 * progress is appended to a fixed log file.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Xml;

using Google.GData.Client;
using Google.GData.Extensions;
using Google.GData.Contacts;
using Google.Contacts;
using System.Windows.Forms;

namespace GoogleContacts
{
    /// <summary>
    /// The fixed Guid gives COM a stable class identity. ClassInterfaceType.None stops an automatic
    /// class interface from being generated, so COM clients reach the object only through the
    /// interfaces it implements, here GoogleContactsInterface.
    /// </summary>
    [Guid("284A4B0B-58FB-4982-AB9D-DFA5E8917C34")]
    [ClassInterface(ClassInterfaceType.None)]
    public class GoogleSync : GoogleContactsInterface
    {

        /// <summary>
        /// OAuth2 client settings that Login copies into OAuth2Parameters. The out-of-band redirect
        /// URI has Google show the authorization code to the user instead of redirecting to a
        /// server, so Login collects the code through its dialog.
        /// </summary>
        static string clientId = "YOUR_CLIENT_ID.apps.googleusercontent.com";
        static string clientSecret = "YOUR_CLIENT_SECRET";
        static string domain = "http://localhost";
        static string redirectUri = "urn:ietf:wg:oauth:2.0:oob";
        /// <summary>
        /// Application name passed to every RequestSettings built in this class.
        /// </summary>
        static string applicationName = "Bizcard-GoogleContacts";
        /// <summary>
        /// A single space-separated string naming every feed the token must cover, handed to
        /// OAuth2Parameters.Scope unchanged.
        /// </summary>
        static string scopes = "https://www.google.com/m8/feeds/ https://apps-apis.google.com/a/feeds/groups/";

        /// <summary>
        /// Id of an existing contact to update, set only by AddValue with the googleid key. Null or
        /// empty makes SyncWithGoogleContacts insert instead; otherwise it is compared against the
        /// end of each entry Id.
        /// </summary>
        private string contactid;
        /// <summary>
        /// Working contact shared by the methods: InitContactItem creates it empty, AddValue fills
        /// it, SyncWithGoogleContacts sends it, QueryContact replaces it with a fetched entry, and
        /// GetValue reads from it.
        /// </summary>
        private Contact contactitem;
        /// <summary>
        /// The organization and the three postal addresses below are built up separately by
        /// AddValue. They reach a contact only when AddSubFieldToContact or the update branch of
        /// SyncWithGoogleContacts attaches them, and each address gets its work, home or other rel
        /// at that point.
        /// </summary>
        private Organization org;
        private StructuredPostalAddress businessaddress;
        private StructuredPostalAddress homeaddress;
        private StructuredPostalAddress otheraddress;
        /// <summary>
        /// OAuth2 state filled by Login, including the token after a successful exchange. Every
        /// request method builds its RequestSettings from it, so Login has to succeed before any of
        /// them is called.
        /// </summary>
        private OAuth2Parameters parameters;


        /// <summary>
        /// Leaves all state null; Login and InitContactItem must run before the methods that use
        /// parameters or contactitem.
        /// </summary>
        public GoogleSync()
        {

        }

        /// <summary>
        /// Appends text to FilePath as it stands, creating the file if needed, with no separator
        /// between calls. Unlike Write it lets IO exceptions propagate; QueryAllContactId catches
        /// them and turns them into an error string.
        /// </summary>
        public void WriteID(string FilePath, string text)
        {
            FileStream file = new FileStream(FilePath, FileMode.Append);
            StreamWriter write = new StreamWriter(file, Encoding.Default);
            write.Write(text);
            write.Close();
            file.Close();
        }
        /// <summary>
        /// Appends one log entry to a fixed log file in the system default encoding; callers start
        /// each entry with CRLF themselves. Every exception, including a missing directory, is
        /// swallowed, so logging never aborts a sync step.
        /// </summary>
        public void Write(string text)
        {
            try
            {
                FileStream file = new FileStream("C:\\_PageInfo\\GoogleSyncID.txt", FileMode.Append);
                StreamWriter write = new StreamWriter(file, Encoding.Default);
                write.Write(text);
                write.Close();
                file.Close();
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Returns a temp-directory path that does not exist yet. GetTempFileName itself creates an
        /// empty file, so the first Exists check is true and the loop appends a counter: for
        /// tmpA1.tmp it tries tmpA1(1).tmp, then tmpA1(2).tmp, until one is free. The zero-byte
        /// file made by GetTempFileName stays on disk.
        /// </summary>
        public string GetTempFilePath(string FilePath)
        {
            string filepath = System.IO.Path.GetTempPath();
            FilePath = System.IO.Path.GetTempFileName();
            string tmpFilename = System.IO.Path.GetFileNameWithoutExtension(FilePath);
            string tmpExtension = System.IO.Path.GetExtension(FilePath);
            int i = 0;
            while (System.IO.File.Exists(FilePath))
            {
                // GetTempPath ends with a directory separator, so plain concatenation yields a
                // valid path.
                FilePath = filepath + tmpFilename + String.Format("({0})", ++i) + tmpExtension;
            }
            return FilePath;
        }
        /// <summary>
        /// Serializes an Atom entry or feed as indented UTF-8 XML into baseName, overwriting any
        /// earlier file. A null atom writes nothing and does not create the file.
        /// </summary>
        public static void DumpAtomObject(AtomBase atom, string baseName)
        {
            if (atom != null)
            {
                System.IO.StreamWriter writer = new System.IO.StreamWriter(baseName, false, System.Text.Encoding.UTF8);
                XmlTextWriter xmlWriter = new XmlTextWriter(writer);
                xmlWriter.Formatting = Formatting.Indented;
                // Passing false writes the XML declaration with standalone set to no.
                xmlWriter.WriteStartDocument(false);
                atom.SaveToXml(xmlWriter);
                xmlWriter.Flush();
                xmlWriter.Close();
                writer.Close();
            }
        }

        /// <summary>
        /// Resets the working state for a new push: a fresh contact plus a fresh organization and
        /// three empty addresses, discarding anything AddValue set before. It must run before
        /// AddValue, which dereferences all five objects. contactid is not cleared here, so an id
        /// set by an earlier AddValue(googleid) still selects the update path.
        /// </summary>
        public bool InitContactItem()
        {
            contactitem = new Contact();
            if (contactitem != null)
            {
                org = new Google.GData.Extensions.Organization();
                businessaddress = new Google.GData.Extensions.StructuredPostalAddress();
                homeaddress = new Google.GData.Extensions.StructuredPostalAddress();
                otheraddress = new Google.GData.Extensions.StructuredPostalAddress();
                Write("\r\nInit contact succeed!");
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// Runs the interactive OAuth2 flow and reports whether the user closed the dialog with OK
        /// and the token exchange did not throw.
        /// </summary>
        public bool Login()
        {
            try
            {
                parameters = new OAuth2Parameters()
                {
                    ClientId = clientId,
                    ClientSecret = clientSecret,
                    RedirectUri = redirectUri,
                    Scope = scopes
                };
                // Builds the consent URL from the client id, redirect URI and scopes. The dialog
                // is given this URL, and after OK its GetCode result is used as the authorization
                // code.
                string url = OAuthUtil.CreateOAuth2AuthorizationUrl(parameters);

                testgooglecontact.GoogleLoginDlg dlg = new testgooglecontact.GoogleLoginDlg();
                dlg.setUrl(url);
                DialogResult result;
                result = dlg.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    parameters.AccessCode = dlg.GetCode();
                    // Exchanges the code for tokens, which OAuthUtil stores back into parameters;
                    // a rejected exchange surfaces as an exception handled by the catch below.
                    OAuthUtil.GetAccessToken(parameters);

                }
                dlg.Dispose();
                dlg = null;
                GC.Collect();

                // Reaching this point means any token exchange succeeded, so the result depends
                // only on the dialog choice.
                if (result == System.Windows.Forms.DialogResult.OK)
                    return true;
                else
                    return false;
            }
            catch (System.Exception exception)
            {

                // When an inner exception is present, its message is the one tested and logged;
                // one containing (403) is logged as an invalid login. Every failure path returns
                // false.
                if (exception.InnerException != null)
                {
                    if (exception.InnerException.Message.Contains("(403)"))
                    {
                        Write("\r\nLogin Error: INVALID_LOGIN");
                        return false;
                    }
                    else
                    {
                        Write("\r\nError: " + exception.InnerException.Message);
                        return false;
                    }
                }
                else
                {
                    Write("\r\nError: " + exception.Message);
                    return false;
                }
            }
        }
        /// <summary>
        /// Downloads every contact and appends the last 16 characters of each entry Id to FilePath,
        /// producing one unbroken string of fixed-width ids; two contacts give 32 characters.
        /// Returns an empty string on success or when the feed is null, and Error: plus the message
        /// on failure. Ids written before a failure stay in the file.
        /// </summary>
        public string QueryAllContactId(string FilePath)
        {

            // The target path is logged before any request, so the log shows it even if the fetch
            // fails.
            Write("\r\n" + FilePath);

            // AutoPaging makes feed.Entries fetch further pages while it is enumerated, so the
            // whole address book is read; 60000 ms is a 60-second timeout.
            RequestSettings settings = new RequestSettings(applicationName, parameters);
            settings.AutoPaging = true;
            settings.Timeout = 60000;
            ContactsRequest cr = new ContactsRequest(settings);
            Google.GData.Client.Feed<Contact> feed;
            try
            {
                feed = cr.GetContacts();
            }
            catch (System.Exception e)
            {
                // Only one level of wrapping is unwrapped: the inner message is used when there is
                // one, otherwise the exception's own message.
                Write("\r\n" + (e.InnerException ?? e).Message);
                return "Error:" + (e.InnerException ?? e).Message;
            }
            if (feed != null)
            {
                // A second try is needed because enumerating an auto-paged feed issues more
                // requests, and because Substring and WriteID can throw inside the loop.
                try
                {
                    foreach (Contact c in feed.Entries)
                    {
                        // Entries without an Id are skipped. An Id shorter than 16 characters
                        // makes Substring throw, which ends the loop through the catch below; ids
                        // already written stay in the file.
                        if (c.Id != null)
                        {
                            string id = c.Id.Substring(c.Id.Length - 16);
                            Write("\r\n" + id);
                            WriteID(FilePath, id);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    if (e.InnerException != null)
                    {
                        Write("\r\nError: " + e.InnerException.Message);
                        return "Error:" + e.InnerException.Message;
                    }
                    else
                    {
                        Write("\r\nError: " + e.Message);
                        return "Error:" + e.Message;
                    }
                }

            }
            return "";
        }
        /// <summary>
        /// Loads the first contact whose Id contains ContactId into contactitem so GetValue can
        /// read it. Returns an empty string when found and also when nothing matches; in that case
        /// contactitem keeps its previous value. Other outcomes are FORBIDDEN, the server's
        /// response text, or an Error: string.
        /// </summary>
        public string QueryContact(string ContactId)
        {
            RequestSettings settings = new RequestSettings(applicationName, parameters);
            settings.AutoPaging = true;
            // 600000 ms is ten minutes, ten times the 60-second timeout the other methods use.
            settings.Timeout = 600000;
            // A new ContactsRequest is built on every call, so each query downloads the feed
            // afresh.
            ContactsRequest cr = new ContactsRequest(settings);
            Google.GData.Client.Feed<Contact> feed;

            try
            {
                feed = cr.GetContacts();
            }
            catch (System.Exception e)
            {
                Write("\r\n" + (e.InnerException ?? e).Message);
                return "Error:" + (e.InnerException ?? e).Message;
            }
            if (feed != null)
            {
                try
                {
                    foreach (Contact c in feed.Entries)
                    {
                        // Any Id that includes ContactId anywhere qualifies, and the first such
                        // entry in feed order wins; an empty ContactId matches the first entry. An
                        // entry with a null Id throws here and ends in the general catch.
                        if (c.Id.Contains(ContactId))
                        {
                            // contactitem now references the fetched entry, so GetValue reads
                            // server data. The separate organization and address fields are left
                            // as they were.
                            contactitem = c;
                            return "";
                        }
                    }
                }
                catch (GDataRequestException ex)
                {
                    HttpWebResponse response = (HttpWebResponse)ex.Response;
                    if (response != null)
                    {
                        if (response.StatusCode == HttpStatusCode.Forbidden)
                        {
                            Write("\r\nLogin Error: FORBIDDEN");
                            return "FORBIDDEN";
                        }
                        else
                        {
                            Write("\r\nLogin Error: FORBIDDEN");
                            return ex.ResponseString;
                        }
                    }
                    Write("\r\nError: " + ex.Message);
                    return "Error:" + ex.Message;
                }
                catch (System.Exception e)
                {
                    // Any other failure is logged with its message and type, but only the
                    // exception type name follows Error: in the result.
                    Write("\r\nError: " + (e.InnerException ?? e).Message);
                    Write("\r\nError: " + e.GetType().FullName);
                    return "Error:" + e.GetType().FullName;
                }
            }
            return "";
        }

        /// <summary>
        /// Pushes contactitem to Google. With a contactid it overwrites the matching server entry's
        /// names, phones, emails, websites, organization, addresses, notes and birthday and returns
        /// its 16-character id. With no contactid, or when no entry's Id ends with it, contactitem
        /// is inserted as a new contact and the new id is returned. Failures return Error: plus a
        /// message; in the scan and insert catches, an exception with no inner exception returns
        /// its bare message.
        /// </summary>
        public string SyncWithGoogleContacts()
        {

            RequestSettings settings = new RequestSettings(applicationName, parameters);
            settings.AutoPaging = true;
            settings.Timeout = 60000;     //60 seconds      
            ContactsRequest cr = new ContactsRequest(settings);
            Google.GData.Client.Feed<Contact> feed;
            try
            {
                Write("\r\nbegin get contacts");
                feed = cr.GetContacts();
            }
            catch (System.Exception e)
            {
                // Both the outer and the inner message are logged, but the returned text uses the
                // inner one when present.
                Write("\r\n:" + e.Message);
                Write("\r\n" + (e.InnerException ?? e).Message);
                return "Error:" + (e.InnerException ?? e).Message;
            }
            // A null feed aborts both paths with Error:NO_FEED, so an insert also depends on the
            // listing succeeding.
            if (feed != null)
            {
                // Only a non-empty contactid attempts an update. If the loop finds no match it
                // falls out to the insert below, so an unknown id creates a new contact.
                if (contactid != null && contactid != "")
                {
                    try
                    {
                        foreach (Contact c in feed.Entries)
                        {
                            // Suffix comparison: for contactid abc, an entry Id ending in abc
                            // matches on its last three characters. If contactid is longer than an
                            // Id, Substring gets a negative start and throws; the outer catch
                            // turns that into an error rather than an insert.
                            if (c.Id.Substring(c.Id.Length - contactid.Length) == contactid)
                            {
                                Write("\r\nPrepare update!");
                                PhoneNumber phonenumber;
                                EMail email;
                                Website website;
                                int i;

                                // The full name is blanked rather than copied. Only the family and
                                // given names come from contactitem, so a FullName set through
                                // AddValue is not sent on update.
                                c.Name.FullName = "";

                                c.Name.FamilyName = contactitem.Name.FamilyName;
                                c.Name.GivenName = contactitem.Name.GivenName;

                                // Each multi-valued field is replaced outright. Existing entries
                                // are removed from the end backwards so RemoveAt never shifts an
                                // entry still to be visited, then every entry of contactitem is
                                // added in order.
                                for (i = c.Phonenumbers.Count - 1; i >= 0; i--)
                                {
                                    c.Phonenumbers.RemoveAt(i);
                                }
                                for (i = 0; i < contactitem.Phonenumbers.Count; i++)
                                {
                                    phonenumber = contactitem.Phonenumbers[i];
                                    c.Phonenumbers.Add(phonenumber);
                                }
                                for (i = c.Emails.Count - 1; i >= 0; i--)
                                {
                                    c.Emails.RemoveAt(i);
                                }
                                for (i = 0; i < contactitem.Emails.Count; i++)
                                {
                                    email = contactitem.Emails[i];
                                    c.Emails.Add(email);
                                }
                                // Websites are reached through ContactEntry on both sides;
                                // contactitem has them only when AddValue found a non-null
                                // ContactEntry.
                                for (i = c.ContactEntry.Websites.Count - 1; i >= 0; i--)
                                {
                                    c.ContactEntry.Websites.RemoveAt(i);
                                }
                                for (i = 0; i < contactitem.ContactEntry.Websites.Count; i++)
                                {
                                    website = contactitem.ContactEntry.Websites[i];
                                    c.ContactEntry.Websites.Add(website);
                                }

                                // The organization and all three addresses come from the separate
                                // fields, not from contactitem, so they are sent here even if
                                // AddSubFieldToContact never ran. All three addresses are added
                                // even when AddValue left them empty.
                                for (i = c.Organizations.Count - 1; i >= 0; i--)
                                {
                                    c.Organizations.RemoveAt(i);
                                }
                                org.Label = "BizCard";
                                c.Organizations.Add(org);

                                for (i = c.PostalAddresses.Count - 1; i >= 0; i--)
                                {
                                    c.PostalAddresses.RemoveAt(i);
                                }
                                // Rel is set just before each address is added so it carries its
                                // work, home or other type.
                                businessaddress.Rel = "http://schemas.google.com/g/2005#work";
                                c.PostalAddresses.Add(businessaddress);
                                homeaddress.Rel = "http://schemas.google.com/g/2005#home";
                                c.PostalAddresses.Add(homeaddress);
                                otheraddress.Rel = "http://schemas.google.com/g/2005#other";
                                c.PostalAddresses.Add(otheraddress);
                                // Notes and birthday are copied directly from contactitem,
                                // whatever they hold.
                                c.Content = contactitem.Content;
                                c.ContactEntry.Birthday = contactitem.ContactEntry.Birthday;
                                try
                                {
                                    Write("\r\nDo update!");
                                    // Update sends the edited entry and returns the server's
                                    // version. The last 16 characters of that Id are returned, the
                                    // same form QueryAllContactId writes.
                                    Contact cc = cr.Update<Contact>(c);
                                    string id = cc.Id.Substring(cc.Id.Length - 16);
                                    Write("\r\nupdate success!");
                                    return id;
                                }
                                catch (System.Exception e)
                                {
                                    Write("\r\n:" + e.Message);
                                    Write("\r\n:" + (e.InnerException ?? e).Message);
                                    return "Error:" + (e.InnerException ?? e).Message;
                                }
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        // This catch covers enumeration, the suffix Substring and access to the
                        // fetched entry's properties. Unlike the update catch, an exception
                        // without an inner exception returns its message with no Error: prefix.
                        Write("\r\n:" + e.Message);
                        if (e.InnerException != null)
                        {
                            Write("\r\nError: " + e.InnerException.Message);
                            return "Error:" + e.InnerException.Message;
                        }
                        else
                        {
                            Write("\r\nError: " + e.Message);
                            return e.Message;
                        }
                    }
                }


                try
                {
                    Write("\r\nStart insert");
                    // The contacts feed URI of the authenticated user, where new entries are
                    // posted.
                    Uri newUri = new Uri(ContactsQuery.CreateContactsUri("default"));
                    // Inserts contactitem as it was built. Its organization and addresses appear
                    // only if AddSubFieldToContact attached them beforehand.
                    Contact createC = cr.Insert<Contact>(newUri, contactitem);
                    Write("\r\nInsert success!");
                    // The returned entry carries the server-assigned Id; its last 16 characters
                    // become the result.
                    string id = createC.Id.Substring(createC.Id.Length - 16);
                    Write("\r\n" + id);
                    return id;
                }
                catch (System.Exception e)
                {
                    Write("\r\n:" + e.Message);
                    if (e.InnerException != null)
                    {
                        Write("\r\nError: " + e.InnerException.Message);
                        return "Error:" + e.InnerException.Message;
                    }
                    else
                    {
                        Write("\r\nError: " + e.Message);
                        return e.Message;
                    }
                }
            }
            else
            {
                Write("\r\n Error: No feed!");
                return "Error:NO_FEED";
            }
        }
        /// <summary>
        /// Routes one field into the working state by casting key to google_contacts_enum. value is
        /// trimmed first, so a null value throws, and a key with no case is ignored.
        /// InitContactItem must have run, since most cases dereference contactitem, org or an
        /// address.
        /// </summary>
        public void AddValue(int key, string value)
        {
            value = value.Trim();
            switch ((google_contacts_enum)key)
            {
                // googleid does not touch the contact. It only chooses update over insert in
                // SyncWithGoogleContacts, and even an empty trimmed value is stored.
                case google_contacts_enum.googleid: contactid = value; Write("\r\nID:" + value); break;
                // Name parts and organization fields are assigned even when empty, so a later call
                // with the same key overwrites the earlier value.
                case google_contacts_enum.name: contactitem.Name.FullName = value; Write("\r\nName: " + value); break;
                case google_contacts_enum.firstname: contactitem.Name.GivenName = value; Write("\r\nFirstName: " + value); break;
                case google_contacts_enum.middlename: contactitem.Name.AdditionalName = value; Write("\r\nFTP: " + value); break;
                case google_contacts_enum.lastname: contactitem.Name.FamilyName = value; Write("\r\nLastName: " + value); break;
                case google_contacts_enum.titlename: contactitem.Name.NamePrefix = value; Write("\r\nLastName: " + value); break;
                case google_contacts_enum.suffixname: contactitem.Name.NameSuffix = value; Write("\r\nLastName: " + value); break;
                case google_contacts_enum.department: org.Department = value; Write("\r\nDepartment: " + value); break;
                case google_contacts_enum.title: org.Title = value; Write("\r\nTitle: " + value); break;
                case google_contacts_enum.company: org.Name = value; Write("\r\nCompany: " + value); break;
                // Phone, email and website keys append a new entry on every non-empty call, so two
                // calls with the same key give two entries. An empty value after trimming adds
                // nothing. Phones and the email are typed with full schema rel URIs.
                case google_contacts_enum.otherphone:
                    if (!string.IsNullOrEmpty(value))
                    {
                        PhoneNumber otherphone = new PhoneNumber();
                        otherphone.Value = value;
                        otherphone.Rel = "http://schemas.google.com/g/2005#other";
                        contactitem.Phonenumbers.Add(otherphone);
                        Write("\r\nOtherPhone: " + value);
                    }
                    break;
                case google_contacts_enum.businessphone:
                    if (!string.IsNullOrEmpty(value))
                    {
                        PhoneNumber businessphone = new PhoneNumber();
                        businessphone.Value = value;
                        businessphone.Rel = "http://schemas.google.com/g/2005#work";
                        contactitem.Phonenumbers.Add(businessphone);
                        Write("\r\nPhone: " + value);
                    }
                    break;
                case google_contacts_enum.homephone:
                    if (!string.IsNullOrEmpty(value))
                    {
                        PhoneNumber homephone = new PhoneNumber();
                        homephone.Value = value;
                        homephone.Rel = "http://schemas.google.com/g/2005#home";
                        contactitem.Phonenumbers.Add(homephone);
                        Write("\r\nHome Phone: " + value);
                    }
                    break;
                case google_contacts_enum.mobilephone:
                    if (!string.IsNullOrEmpty(value))
                    {
                        PhoneNumber mobilephone = new PhoneNumber();
                        mobilephone.Value = value;
                        mobilephone.Rel = "http://schemas.google.com/g/2005#mobile";
                        contactitem.Phonenumbers.Add(mobilephone);
                        Write("\r\nMobilePhone: " + value);
                    }
                    break;
                case google_contacts_enum.fax:
                    if (!string.IsNullOrEmpty(value))
                    {
                        PhoneNumber fax = new PhoneNumber();
                        fax.Value = value;
                        fax.Rel = "http://schemas.google.com/g/2005#fax";
                        contactitem.Phonenumbers.Add(fax);
                        Write("\r\nFax: " + value);
                    }
                    break;
                case google_contacts_enum.businessemail:
                    if (!string.IsNullOrEmpty(value))
                    {
                        EMail businessemail = new EMail(value);
                        businessemail.Rel = "http://schemas.google.com/g/2005#work";
                        contactitem.Emails.Add(businessemail);
                        Write("\r\nBusinessEmail: " + value);
                    }
                    break;
                case google_contacts_enum.otherwebpage:
                    if (!string.IsNullOrEmpty(value))
                    {
                        // Websites use short rel words rather than schema URIs. They are added
                        // only when contactitem.ContactEntry exists; otherwise the value is
                        // dropped without a log entry.
                        Website website = new Website();
                        website.Href = value;
                        website.Rel = "other";
                        if (contactitem.ContactEntry != null)
                        {
                            contactitem.ContactEntry.Websites.Add(website);
                            Write("\r\nOtherWebsite: " + value);
                        }
                    }
                    break;
                case google_contacts_enum.businesswebpage:
                    if (!string.IsNullOrEmpty(value))
                    {
                        Website website = new Website();
                        website.Href = value;
                        website.Rel = "work";
                        if (contactitem.ContactEntry != null)
                        {
                            contactitem.ContactEntry.Websites.Add(website);
                            Write("\r\nBusinessWebsite: " + value);
                        }
                    }
                    break;
                case google_contacts_enum.homewebpage:
                    if (!string.IsNullOrEmpty(value))
                    {
                        Website website = new Website();
                        website.Href = value;
                        website.Rel = "home";
                        if (contactitem.ContactEntry != null)
                        {
                            contactitem.ContactEntry.Websites.Add(website);
                            Write("\r\nHomeWebsite: " + value);
                        }
                    }
                    break;
                case google_contacts_enum.ftp:
                    if (!string.IsNullOrEmpty(value))
                    {
                        Website website = new Website();
                        website.Href = value;
                        website.Rel = "ftp";
                        if (contactitem.ContactEntry != null)
                        {
                            contactitem.ContactEntry.Websites.Add(website);
                            Write("\r\nFTP: " + value);
                        }
                    }
                    break;
                // Notes become the contact content only when non-empty, so an empty value keeps
                // the earlier notes, yet the value is logged either way.
                case google_contacts_enum.notes:
                    if (!string.IsNullOrEmpty(value))
                    {
                        contactitem.Content = value;
                    }
                    Write("\r\nNotes: " + value);
                    break;

                // Address parts go into the standalone address objects, not the contact. Each
                // assignment overwrites, and empty strings are stored too.
                case google_contacts_enum.otherstreet:
                    otheraddress.Street = value;
                    Write("\r\nOtherStreet: " + value);
                    break;
                case google_contacts_enum.othercity:
                    otheraddress.City = value;
                    Write("\r\nOtherCity: " + value);
                    break;
                case google_contacts_enum.otherstate:
                    otheraddress.Region = value;
                    Write("\r\nOtherState: " + value);
                    break;
                case google_contacts_enum.otherzipcode:
                    otheraddress.Postcode = value;
                    Write("\r\nOtherPostalCode: " + value);
                    break;
                case google_contacts_enum.othercountry:
                    otheraddress.Country = value;
                    Write("\r\nOtherCountry: " + value);
                    break;
                case google_contacts_enum.businessstreet:
                    businessaddress.Street = value;
                    Write("\r\nBusinessStreet: " + value);
                    break;
                case google_contacts_enum.businesscity:
                    businessaddress.City = value;
                    Write("\r\nBusinessCity: " + value);
                    break;
                case google_contacts_enum.businessstate:
                    businessaddress.Region = value;
                    Write("\r\nBusinessState: " + value);
                    break;
                case google_contacts_enum.businesszipcode:
                    businessaddress.Postcode = value;
                    Write("\r\nBusinessPostalCode: " + value);
                    break;
                case google_contacts_enum.businesscountry:
                    businessaddress.Country = value;
                    Write("\r\nBusinessCountry: " + value);
                    break;
                case google_contacts_enum.homestreet:
                    homeaddress.Street = value;
                    Write("\r\nHomeStreet: " + value);
                    break;
                case google_contacts_enum.homecity:
                    homeaddress.City = value;
                    Write("\r\nHomeCity: " + value);
                    break;
                case google_contacts_enum.homestate:
                    homeaddress.Region = value;
                    Write("\r\nHomeState: " + value);
                    break;
                case google_contacts_enum.homezipcode:
                    homeaddress.Postcode = value;
                    Write("\r\nHomePostalCode: " + value);
                    break;
                case google_contacts_enum.homecountry:
                    homeaddress.Country = value;
                    Write("\r\nHomeCountry: " + value);
                    break;
                // Birthday is kept as the raw trimmed string, with no parsing or format check, and
                // only when ContactEntry exists.
                case google_contacts_enum.birthday:
                    if (contactitem.ContactEntry != null)
                    {
                        contactitem.ContactEntry.Birthday = value;
                        Write("\r\nContactEntry: " + value);
                    }
                    break;
            }
        }

        /// <summary>
        /// Attaches the organization and the three addresses to contactitem with their label and
        /// rels. The insert path needs this because it sends contactitem unchanged. Nothing is
        /// removed from the collections first, so repeat calls append again.
        /// </summary>
        public void AddSubFieldToContact()
        {
            org.Label = "BizCard";
            contactitem.Organizations.Add(org);
            businessaddress.Rel = "http://schemas.google.com/g/2005#work";
            contactitem.PostalAddresses.Add(businessaddress);
            homeaddress.Rel = "http://schemas.google.com/g/2005#home";
            contactitem.PostalAddresses.Add(homeaddress);
            otheraddress.Rel = "http://schemas.google.com/g/2005#other";
            contactitem.PostalAddresses.Add(otheraddress);
        }
        /// <summary>
        /// Reads one field of contactitem, normally a contact loaded by QueryContact, and returns
        /// the first non-null match. FieldId is compared against the BizCardToGoogle constants,
        /// which case labels require to be compile-time constants, not against
        /// google_contacts_enum.
        /// </summary>
        public string GetValue(int FieldId)
        {
            int i;
            string street;
            switch (FieldId)
            {
                // Name parts are returned directly; a null part falls through to the empty string
                // at the end.
                case BizCardToGoogle.Name:
                    if (contactitem.Name.FullName != null)
                    {
                        Write("\r\nName: " + contactitem.Name.FullName);
                        return contactitem.Name.FullName;
                    }
                    break;
                case BizCardToGoogle.FirstName:
                    if (contactitem.Name.GivenName != null)
                    {
                        Write("\r\nFirstName: " + contactitem.Name.GivenName);
                        return contactitem.Name.GivenName;
                    }
                    break;
                case BizCardToGoogle.LastName:
                    if (contactitem.Name.FamilyName != null)
                    {
                        Write("\r\nLastName: " + contactitem.Name.FamilyName);
                        return contactitem.Name.FamilyName;
                    }
                    break;
                // The organization cases read the first organization and return nothing when the
                // contact has none.
                case BizCardToGoogle.Department:
                    for (i = 0; i < contactitem.Organizations.Count; i++)
                    {
                        if (contactitem.Organizations[0].Department != null)
                        {
                            Write("\r\nDepartment: " + contactitem.Organizations[0].Department);
                            return contactitem.Organizations[0].Department;
                        }
                    }
                    break;
                case BizCardToGoogle.Title:
                    for (i = 0; i < contactitem.Organizations.Count; i++)
                    {
                        if (contactitem.Organizations[0].Title != null)
                        {
                            Write("\r\nTitle: " + contactitem.Organizations[0].Title);
                            return contactitem.Organizations[0].Title;
                        }
                    }
                    break;
                case BizCardToGoogle.Company:
                    for (i = 0; i < contactitem.Organizations.Count; i++)
                    {
                        if (contactitem.Organizations[0].Name != null)
                        {
                            Write("\r\nCompany: " + contactitem.Organizations[0].Name);
                            return contactitem.Organizations[0].Name;
                        }
                    }
                    break;
                // Phone types are tested through the library's Other, Work and Home flags; the
                // first number of that type with a value wins.
                case BizCardToGoogle.OtherPhone:
                    for (i = 0; i < contactitem.Phonenumbers.Count; i++)
                    {
                        if (contactitem.Phonenumbers[i].Other && contactitem.Phonenumbers[i].Value != null)
                        {
                            Write("\r\nMobilePhone: " + contactitem.Phonenumbers[i].Value);
                            return contactitem.Phonenumbers[i].Value;
                        }
                    }
                    break;
                case BizCardToGoogle.BusinessPhone:
                    for (i = 0; i < contactitem.Phonenumbers.Count; i++)
                    {
                        if (contactitem.Phonenumbers[i].Work && contactitem.Phonenumbers[i].Value != null)
                        {
                            Write("\r\nMobilePhone: " + contactitem.Phonenumbers[i].Value);
                            return contactitem.Phonenumbers[i].Value;
                        }
                    }
                    break;
                case BizCardToGoogle.HomePhone:
                    for (i = 0; i < contactitem.Phonenumbers.Count; i++)
                    {
                        if (contactitem.Phonenumbers[i].Home && contactitem.Phonenumbers[i].Value != null)
                        {
                            Write("\r\nMobilePhone: " + contactitem.Phonenumbers[i].Value);
                            return contactitem.Phonenumbers[i].Value;
                        }
                    }
                    break;
                // Mobile and business fax are found by a substring of Rel, mobile or work_fax; a
                // null Rel is skipped before Contains is called.
                case BizCardToGoogle.MobilePhone:
                    for (i = 0; i < contactitem.Phonenumbers.Count; i++)
                    {
                        if (contactitem.Phonenumbers[i].Rel != null && contactitem.Phonenumbers[i].Rel.Contains("mobile") && contactitem.Phonenumbers[i].Value != null)
                        {
                            Write("\r\nMobilePhone: " + contactitem.Phonenumbers[i].Value);
                            return contactitem.Phonenumbers[i].Value;
                        }
                    }
                    break;
                case BizCardToGoogle.BusinessFax:
                    for (i = 0; i < contactitem.Phonenumbers.Count; i++)
                    {
                        if (contactitem.Phonenumbers[i].Rel != null && contactitem.Phonenumbers[i].Rel.Contains("work_fax") && contactitem.Phonenumbers[i].Value != null)
                        {
                            Write("\r\nBusinessFax: " + contactitem.Phonenumbers[i].Value);
                            return contactitem.Phonenumbers[i].Value;
                        }
                    }
                    break;
                // Emails follow the phone pattern, using the address's Other, Work and Home flags.
                case BizCardToGoogle.OtherEmail:
                    for (i = 0; i < contactitem.Emails.Count; i++)
                    {
                        if (contactitem.Emails[i].Other && contactitem.Emails[i].Address != null)
                        {
                            Write("\r\nOtherEmail: " + contactitem.Emails[i].Address);
                            return contactitem.Emails[i].Address;
                        }
                    }
                    break;
                case BizCardToGoogle.BusinessEmail:
                    for (i = 0; i < contactitem.Emails.Count; i++)
                    {
                        if (contactitem.Emails[i].Work && contactitem.Emails[i].Address != null)
                        {
                            Write("\r\nBusinessEmail: " + contactitem.Emails[i].Address);
                            return contactitem.Emails[i].Address;
                        }
                    }
                    break;
                case BizCardToGoogle.PersonalEmail:
                    for (i = 0; i < contactitem.Emails.Count; i++)
                    {
                        if (contactitem.Emails[i].Home && contactitem.Emails[i].Address != null)
                        {
                            Write("\r\nPersonalEmail: " + contactitem.Emails[i].Address);
                            return contactitem.Emails[i].Address;
                        }
                    }
                    break;
                // Website cases match a substring of Rel and return the first entry with a
                // non-null Href.
                case BizCardToGoogle.OtherWebsite:
                    for (i = 0; i < contactitem.ContactEntry.Websites.Count; i++)
                    {
                        if (contactitem.ContactEntry.Websites[i].Rel != null && contactitem.ContactEntry.Websites[i].Rel.Contains("other") && contactitem.ContactEntry.Websites[i].Href != null)
                        {
                            Write("\r\nOtherWebsite: " + contactitem.ContactEntry.Websites[i].Href);
                            return contactitem.ContactEntry.Websites[i].Href;
                        }
                    }
                    break;
                case BizCardToGoogle.BusinessWebsite:
                    for (i = 0; i < contactitem.ContactEntry.Websites.Count; i++)
                    {
                        if (contactitem.ContactEntry.Websites[i].Rel != null && contactitem.ContactEntry.Websites[i].Rel.Contains("work") && contactitem.ContactEntry.Websites[i].Href != null)
                        {
                            Write("\r\nBusinessWebsite: " + contactitem.ContactEntry.Websites[i].Href);
                            return contactitem.ContactEntry.Websites[i].Href;
                        }
                    }
                    break;
                case BizCardToGoogle.HomeWebsite:
                    for (i = 0; i < contactitem.ContactEntry.Websites.Count; i++)
                    {
                        if (contactitem.ContactEntry.Websites[i].Rel != null && contactitem.ContactEntry.Websites[i].Rel.Contains("home-page") && contactitem.ContactEntry.Websites[i].Href != null)
                        {
                            Write("\r\nHomeWebsite: " + contactitem.ContactEntry.Websites[i].Href);
                            return contactitem.ContactEntry.Websites[i].Href;
                        }
                    }
                    break;
                case BizCardToGoogle.FTP:
                    for (i = 0; i < contactitem.ContactEntry.Websites.Count; i++)
                    {
                        if (contactitem.ContactEntry.Websites[i].Rel != null && contactitem.ContactEntry.Websites[i].Rel.Contains("ftp") && contactitem.ContactEntry.Websites[i].Href != null)
                        {
                            Write("\r\nBusinessFPT: " + contactitem.ContactEntry.Websites[i].Href);
                            return contactitem.ContactEntry.Websites[i].Href;
                        }
                    }
                    break;
                case BizCardToGoogle.Notes:
                    if (contactitem.Content != null)
                    {
                        Write("\r\nNotes: " + contactitem.Content);
                        return contactitem.Content;
                    }
                    break;

                // Street falls back to the formatted address only when every structured part is
                // null, meaning the entry holds only free text. CRLF is replaced first, so Line A
                // CRLF Line B becomes Line A Line B without a stray carriage return. A text
                // without any CRLF has its bare line feeds replaced instead.
                case BizCardToGoogle.OtherStreet:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("other"))
                        {
                            if (contactitem.PostalAddresses[i].Street != null)
                            {
                                Write("\r\nOtherStreet: " + contactitem.PostalAddresses[i].Street);
                                return contactitem.PostalAddresses[i].Street;
                            }
                            else if (contactitem.PostalAddresses[i].City == null && contactitem.PostalAddresses[i].Region == null && contactitem.PostalAddresses[i].Postcode == null && contactitem.PostalAddresses[i].Country == null && contactitem.PostalAddresses[i].FormattedAddress != null)
                            {
                                if (contactitem.PostalAddresses[i].FormattedAddress.Contains("\r\n"))
                                {
                                    street = contactitem.PostalAddresses[i].FormattedAddress.Replace("\r\n", " ");
                                }
                                else
                                {
                                    street = contactitem.PostalAddresses[i].FormattedAddress.Replace("\n", " ");
                                }
                                Write("\r\nOtherStreet: " + street);
                                return street;
                            }
                        }
                    }
                    break;
                // City, state, postcode and country take the first other-typed address that has
                // that part set, skipping addresses where it is null.
                case BizCardToGoogle.OtherCity:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("other") && contactitem.PostalAddresses[i].City != null)
                        {
                            Write("\r\nOtherCity: " + contactitem.PostalAddresses[i].City);
                            return contactitem.PostalAddresses[i].City;
                        }
                    }
                    break;
                case BizCardToGoogle.OtherState:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("other") && contactitem.PostalAddresses[i].Region != null)
                        {
                            Write("\r\nOtherState: " + contactitem.PostalAddresses[i].Region);
                            return contactitem.PostalAddresses[i].Region;
                        }
                    }
                    break;
                case BizCardToGoogle.OtherZipCode:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("other") && contactitem.PostalAddresses[i].Postcode != null)
                        {
                            Write("\r\nOtherZipCode: " + contactitem.PostalAddresses[i].Postcode);
                            return contactitem.PostalAddresses[i].Postcode;
                        }
                    }
                    break;
                case BizCardToGoogle.OtherCountry:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("other") && contactitem.PostalAddresses[i].Country != null)
                        {
                            Write("\r\nOtherCountry: " + contactitem.PostalAddresses[i].Country);
                            return contactitem.PostalAddresses[i].Country;
                        }
                    }
                    break;
                // Business lookups treat an address flagged Primary as business whatever its rel,
                // and test only non-primary addresses for a work rel. Addresses are walked in
                // order: with a primary home address in city X listed before a work address in
                // city Y, BusinessCity returns X.
                case BizCardToGoogle.BusinessStreet:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Primary)
                        {
                            if (contactitem.PostalAddresses[i].Street != null)
                            {
                                Write("\r\nBusinessStreet: " + contactitem.PostalAddresses[i].Street);
                                return contactitem.PostalAddresses[i].Street;
                            }
                            else if (contactitem.PostalAddresses[i].City == null && contactitem.PostalAddresses[i].Region == null && contactitem.PostalAddresses[i].Postcode == null && contactitem.PostalAddresses[i].Country == null && contactitem.PostalAddresses[i].FormattedAddress != null)
                            {
                                if (contactitem.PostalAddresses[i].FormattedAddress.Contains("\r\n"))
                                {
                                    street = contactitem.PostalAddresses[i].FormattedAddress.Replace("\r\n", " ");
                                }
                                else
                                {
                                    street = contactitem.PostalAddresses[i].FormattedAddress.Replace("\n", " ");
                                }
                                Write("\r\nBusinessStreet: " + street);
                                return street;
                            }
                        }
                        else if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("work"))
                        {
                            if (contactitem.PostalAddresses[i].Street != null)
                            {
                                Write("\r\nBusinessStreet: " + contactitem.PostalAddresses[i].Street);
                                return contactitem.PostalAddresses[i].Street;
                            }
                            else if (contactitem.PostalAddresses[i].City == null && contactitem.PostalAddresses[i].Region == null && contactitem.PostalAddresses[i].Postcode == null && contactitem.PostalAddresses[i].Country == null && contactitem.PostalAddresses[i].FormattedAddress != null)
                            {
                                if (contactitem.PostalAddresses[i].FormattedAddress.Contains("\r\n"))
                                {
                                    street = contactitem.PostalAddresses[i].FormattedAddress.Replace("\r\n", " ");
                                }
                                else
                                {
                                    street = contactitem.PostalAddresses[i].FormattedAddress.Replace("\n", " ");
                                }
                                Write("\r\nBusinessStreet: " + street);
                                return street;
                            }
                        }
                    }
                    break;
                case BizCardToGoogle.BusinessCity:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        // A primary address with a null part is passed over without checking its
                        // rel, and the search continues with the next address.
                        if (contactitem.PostalAddresses[i].Primary)
                        {
                            if (contactitem.PostalAddresses[i].City != null)
                            {
                                Write("\r\nBusinessCity: " + contactitem.PostalAddresses[i].City);
                                return contactitem.PostalAddresses[i].City;
                            }
                        }
                        else if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("work") && contactitem.PostalAddresses[i].City != null)
                        {
                            Write("\r\nBusinessCity: " + contactitem.PostalAddresses[i].City);
                            return contactitem.PostalAddresses[i].City;
                        }
                    }
                    break;
                case BizCardToGoogle.BusinessState:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Primary)
                        {
                            if (contactitem.PostalAddresses[i].Region != null)
                            {
                                Write("\r\nBusinessState: " + contactitem.PostalAddresses[i].Region);
                                return contactitem.PostalAddresses[i].Region;
                            }
                        }
                        else if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("work") && contactitem.PostalAddresses[i].Region != null)
                        {
                            Write("\r\nBusinessState: " + contactitem.PostalAddresses[i].Region);
                            return contactitem.PostalAddresses[i].Region;
                        }
                    }
                    break;
                case BizCardToGoogle.BusinessZipCode:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Primary)
                        {
                            if (contactitem.PostalAddresses[i].Postcode != null)
                            {
                                Write("\r\nBusinessZipCode: " + contactitem.PostalAddresses[i].Postcode);
                                return contactitem.PostalAddresses[i].Postcode;
                            }
                        }
                        else if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("work") && contactitem.PostalAddresses[i].Postcode != null)
                        {
                            Write("\r\nBusinessZipCode: " + contactitem.PostalAddresses[i].Postcode);
                            return contactitem.PostalAddresses[i].Postcode;
                        }
                    }
                    break;
                case BizCardToGoogle.BusinessCountry:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Primary)
                        {
                            if (contactitem.PostalAddresses[i].Country != null)
                            {
                                Write("\r\nBusinessCountry: " + contactitem.PostalAddresses[i].Country);
                                return contactitem.PostalAddresses[i].Country;
                            }
                        }
                        else if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("work") && contactitem.PostalAddresses[i].Country != null)
                        {
                            Write("\r\nBusinessCountry: " + contactitem.PostalAddresses[i].Country);
                            return contactitem.PostalAddresses[i].Country;
                        }
                    }
                    break;
                // Home lookups mirror the other-address ones, matching home in Rel, including the
                // formatted-address fallback for the street.
                case BizCardToGoogle.HomeStreet:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("home"))
                        {
                            if (contactitem.PostalAddresses[i].Street != null)
                            {
                                Write("\r\nHomeStreet: " + contactitem.PostalAddresses[i].Street);
                                return contactitem.PostalAddresses[i].Street;
                            }
                            else if (contactitem.PostalAddresses[i].City == null && contactitem.PostalAddresses[i].Region == null && contactitem.PostalAddresses[i].Postcode == null && contactitem.PostalAddresses[i].Country == null && contactitem.PostalAddresses[i].FormattedAddress != null)
                            {
                                if (contactitem.PostalAddresses[i].FormattedAddress.Contains("\r\n"))
                                {
                                    street = contactitem.PostalAddresses[i].FormattedAddress.Replace("\r\n", " ");
                                }
                                else
                                {
                                    street = contactitem.PostalAddresses[i].FormattedAddress.Replace("\n", " ");
                                }
                                Write("\r\nHomeStreet: " + street);
                                return street;
                            }
                        }
                    }
                    break;
                case BizCardToGoogle.HomeCity:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("home") && contactitem.PostalAddresses[i].City != null)
                        {
                            Write("\r\nHomeCity: " + contactitem.PostalAddresses[i].City);
                            return contactitem.PostalAddresses[i].City;
                        }
                    }
                    break;
                case BizCardToGoogle.HomeState:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("home") && contactitem.PostalAddresses[i].Region != null)
                        {
                            Write("\r\nHomeState: " + contactitem.PostalAddresses[i].Region);
                            return contactitem.PostalAddresses[i].Region;
                        }
                    }
                    break;
                case BizCardToGoogle.HomeZipCode:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("home") && contactitem.PostalAddresses[i].Postcode != null)
                        {
                            Write("\r\nHomeZipCode: " + contactitem.PostalAddresses[i].Postcode);
                            return contactitem.PostalAddresses[i].Postcode;
                        }
                    }
                    break;
                case BizCardToGoogle.HomeCountry:
                    for (i = 0; i < contactitem.PostalAddresses.Count; i++)
                    {
                        if (contactitem.PostalAddresses[i].Rel != null && contactitem.PostalAddresses[i].Rel.Contains("home") && contactitem.PostalAddresses[i].Country != null)
                        {
                            Write("\r\nHomeCountry: " + contactitem.PostalAddresses[i].Country);
                            return contactitem.PostalAddresses[i].Country;
                        }
                    }
                    break;
                // Birthday is returned as the raw string the library holds.
                case BizCardToGoogle.Birthday:
                    if (contactitem.ContactEntry.Birthday != null)
                    {
                        Write("\r\nBirthday: " + contactitem.ContactEntry.Birthday);
                        return contactitem.ContactEntry.Birthday;
                    }
                    break;
            }
            // Reached when the field is missing or null, or when FieldId matches no case; the
            // caller then gets an empty string, never null.
            return "";
        }
    }
}
