// Stand-in for the Google Data client library (Google.GData.*, Google.Contacts) and for Google's
// Contacts service, which can't be had here. It holds only what GoogleContacts uses. The
// account's contacts live in one XML file: the one that GOOGLE_CONTACTS_STORE names, else
// google_contacts.xml in the temp folder. Sign-in is a plain stand-in; requests check no token.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using Google.Contacts;
using Google.GData.Contacts;
using Google.GData.Extensions;

namespace Google.GData.Client
{
    /// <summary>
    /// The real AtomBase writes an entry as Atom XML. This stub writes XmlSerializer's layout of
    /// the public properties instead, so elements take the property names, such as &lt;Name&gt; for
    /// an organization's name.
    /// </summary>
    public abstract class AtomBase
    {
        /// <summary>Writes the object as XML.</summary>
        public void SaveToXml(XmlWriter writer)
        {
            new XmlSerializer(GetType()).Serialize(writer, this);
        }
    }

    public class OAuth2Parameters
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string RedirectUri { get; set; }
        public string Scope { get; set; }
        public string AccessCode { get; set; }
        public string AccessToken { get; set; }
    }

    public static class OAuthUtil
    {
        public static string CreateOAuth2AuthorizationUrl(OAuth2Parameters parameters)
        {
            return "https://accounts.google.com/o/oauth2/auth?response_type=code" +
                "&client_id=" + Uri.EscapeDataString(parameters.ClientId) +
                "&redirect_uri=" + Uri.EscapeDataString(parameters.RedirectUri) +
                "&scope=" + Uri.EscapeDataString(parameters.Scope);
        }

        public static void GetAccessToken(OAuth2Parameters parameters)
        {
            if (string.IsNullOrEmpty(parameters.AccessCode))
                throw new ArgumentException("An access code is needed.");
            // The real method sends the access code to Google's token endpoint and stores the
            // token that comes back. This stub sends nothing and makes up a random token for any
            // non-empty code.
            parameters.AccessToken = Guid.NewGuid().ToString("N");
        }
    }

    public class RequestSettings
    {
        /// <summary>
        /// Both arguments are dropped here, and this stub's ContactsRequest never reads AutoPaging
        /// or Timeout. The real settings carry the application name and credentials into each
        /// request.
        /// </summary>
        public RequestSettings(string applicationName, OAuth2Parameters parameters)
        {
        }

        public bool AutoPaging { get; set; }
        public int Timeout { get; set; }
    }

    public class Feed<T>
    {
        internal Feed(IEnumerable<T> entries)
        {
            Entries = entries;
        }

        public IEnumerable<T> Entries { get; private set; }
    }

    public class GDataRequestException : Exception
    {
        public GDataRequestException(string message) : base(message) { }

        public WebResponse Response { get; set; }
        public string ResponseString { get; set; }
    }
}

namespace Google.GData.Extensions
{
    public class Name
    {
        public string FullName { get; set; }
        public string GivenName { get; set; }
        public string AdditionalName { get; set; }
        public string FamilyName { get; set; }
        public string NamePrefix { get; set; }
        public string NameSuffix { get; set; }
    }

    /// <summary>Base of the kinds (work, home, other) that a Rel such as ".../2005#work" names.</summary>
    public abstract class CommonAttributes
    {
        public string Rel { get; set; }
        public bool Work { get { return Is("work"); } }
        public bool Home { get { return Is("home"); } }
        public bool Other { get { return Is("other"); } }

        bool Is(string kind)
        {
            return Rel != null && Rel.EndsWith("#" + kind);
        }
    }

    public class PhoneNumber : CommonAttributes
    {
        public string Value { get; set; }
    }

    public class EMail : CommonAttributes
    {
        public EMail() { }

        public EMail(string address)
        {
            Address = address;
        }

        public string Address { get; set; }
    }

    public class Organization
    {
        public string Name { get; set; }
        public string Department { get; set; }
        public string Title { get; set; }
        public string Label { get; set; }
    }

    public class StructuredPostalAddress
    {
        public string Rel { get; set; }
        public bool Primary { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string Postcode { get; set; }
        public string Country { get; set; }
        public string FormattedAddress { get; set; }
    }
}

namespace Google.GData.Contacts
{
    public class Website
    {
        public string Href { get; set; }
        public string Rel { get; set; }
    }

    /// <summary>A contact as the service stores it.</summary>
    [XmlRoot("entry")]
    public class ContactEntry : Google.GData.Client.AtomBase
    {
        public ContactEntry()
        {
            Name = new Name();
            Phonenumbers = new List<PhoneNumber>();
            Emails = new List<EMail>();
            Organizations = new List<Organization>();
            PostalAddresses = new List<StructuredPostalAddress>();
            Websites = new List<Website>();
        }

        public string Id { get; set; }
        public Name Name { get; set; }
        public List<PhoneNumber> Phonenumbers { get; set; }
        public List<EMail> Emails { get; set; }
        public List<Organization> Organizations { get; set; }
        public List<StructuredPostalAddress> PostalAddresses { get; set; }
        public List<Website> Websites { get; set; }
        public string Content { get; set; }
        public string Birthday { get; set; }
    }

    public static class ContactsQuery
    {
        public static string CreateContactsUri(string user)
        {
            return "https://www.google.com/m8/feeds/contacts/" + user + "/full";
        }
    }
}

namespace Google.Contacts
{
    public class Contact
    {
        public Contact() : this(new ContactEntry()) { }

        internal Contact(ContactEntry entry)
        {
            ContactEntry = entry;
        }

        public ContactEntry ContactEntry { get; private set; }
        public string Id { get { return ContactEntry.Id; } }
        public Name Name { get { return ContactEntry.Name; } }
        public List<PhoneNumber> Phonenumbers { get { return ContactEntry.Phonenumbers; } }
        public List<EMail> Emails { get { return ContactEntry.Emails; } }
        public List<Organization> Organizations { get { return ContactEntry.Organizations; } }
        public List<StructuredPostalAddress> PostalAddresses { get { return ContactEntry.PostalAddresses; } }
        public string Content { get { return ContactEntry.Content; } set { ContactEntry.Content = value; } }
    }

    public class ContactsRequest
    {
        static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<ContactEntry>), new XmlRootAttribute("feed"));
        static readonly Random random = new Random();

        public ContactsRequest(Google.GData.Client.RequestSettings settings)
        {
        }

        static string StorePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("GOOGLE_CONTACTS_STORE")
                    ?? Path.Combine(Path.GetTempPath(), "google_contacts.xml");
            }
        }

        static List<ContactEntry> Load()
        {
            if (!File.Exists(StorePath))
                return new List<ContactEntry>();
            using (FileStream stream = File.OpenRead(StorePath))
                return (List<ContactEntry>)serializer.Deserialize(stream);
        }

        static void Save(List<ContactEntry> entries)
        {
            using (FileStream stream = File.Create(StorePath))
                serializer.Serialize(stream, entries);
        }

        public Google.GData.Client.Feed<Contact> GetContacts()
        {
            return new Google.GData.Client.Feed<Contact>(Load().ConvertAll(entry => new Contact(entry)));
        }

        /// <summary>Stores the contact under a new Id: the feed's URI followed by 16 hex digits.</summary>
        public T Insert<T>(Uri feedUri, T contact) where T : Contact
        {
            byte[] bytes = new byte[8];
            lock (random)
                random.NextBytes(bytes);
            contact.ContactEntry.Id = feedUri.AbsoluteUri + "/" + BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
            List<ContactEntry> entries = Load();
            entries.Add(contact.ContactEntry);
            Save(entries);
            return contact;
        }

        /// <summary>Replaces the stored contact that has the same Id.</summary>
        public T Update<T>(T contact) where T : Contact
        {
            List<ContactEntry> entries = Load();
            int index = entries.FindIndex(entry => entry.Id == contact.Id);
            if (index < 0)
                throw new Google.GData.Client.GDataRequestException("No contact has the id " + contact.Id);
            entries[index] = contact.ContactEntry;
            Save(entries);
            return contact;
        }
    }
}
