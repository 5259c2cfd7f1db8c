// Stand-in for ACT!'s framework SDK (Act.Framework and friends), which can't be had here.
// It holds only the members that ActLibrary and BizCardPlugin call. The database is the plain
// XML file that the PAD path names:
//   <database user="..." password="..."><contact id="guid"><field name="TBL_CONTACT.X">v</field></contact></database>
using System;
using System.Collections.Generic;
using System.Xml;
using Act.Framework.Contacts;

namespace Act.Shared.Collections
{
    public class SortCriteria
    {
    }
}

namespace Act.Framework
{
    /// <summary>Thrown by LogOn when the user name or password is wrong.</summary>
    public class InvalidLogonException : Exception
    {
        public InvalidLogonException(string message) : base(message) { }
    }

    public class ActFramework
    {
        internal string path;
        internal Dictionary<Guid, Dictionary<string, object>> records = new Dictionary<Guid, Dictionary<string, object>>();
        string user, password;

        public ContactManager Contacts { get; private set; }
        public global::Act.Framework.Database.DatabaseManager Database { get; private set; }
        public bool IsLoggedOn { get { return Contacts != null; } }

        /// <summary>Logs on as the database's own user with a blank password.</summary>
        public void LogOn(string padFilePath)
        {
            Load(padFilePath);
            Check(user, "");
        }

        public void LogOn(string padFilePath, string userName, string userPassword)
        {
            Load(padFilePath);
            Check(userName, userPassword);
        }

        internal void Load(string padFilePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(padFilePath);
            path = padFilePath;
            user = doc.DocumentElement.GetAttribute("user");
            password = doc.DocumentElement.GetAttribute("password");
            records.Clear();
            foreach (XmlElement contact in doc.DocumentElement.SelectNodes("contact"))
            {
                Dictionary<string, object> fields = new Dictionary<string, object>();
                foreach (XmlElement field in contact.SelectNodes("field"))
                    fields[field.GetAttribute("name")] = field.InnerText;
                records[new Guid(contact.GetAttribute("id"))] = fields;
            }
        }

        public void LogOff()
        {
            Contacts = null;
            Database = null;
        }

        void Check(string userName, string userPassword)
        {
            if (userName != user || (userPassword ?? "") != password)
                throw new InvalidLogonException("Invalid user name or password.");
            Contacts = new ContactManager(this);
            Database = new global::Act.Framework.Database.DatabaseManager();
        }

        internal void Save()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("database");
            root.SetAttribute("user", user);
            root.SetAttribute("password", password);
            doc.AppendChild(root);
            foreach (KeyValuePair<Guid, Dictionary<string, object>> record in records)
            {
                XmlElement contact = doc.CreateElement("contact");
                contact.SetAttribute("id", record.Key.ToString());
                foreach (KeyValuePair<string, object> field in record.Value)
                {
                    XmlElement element = doc.CreateElement("field");
                    element.SetAttribute("name", field.Key);
                    element.InnerText = Convert.ToString(field.Value);
                    contact.AppendChild(element);
                }
                root.AppendChild(contact);
            }
            doc.Save(path);
        }
    }
}

namespace Act.Framework.Database
{
    public class DatabaseLockInformation
    {
    }

    public delegate void DatabaseLockHandler(object sender, DatabaseLockInformation lockInfo);

    public class DatabaseManager
    {
        /// <summary>
        /// Declared but never raised in this stub, unlike ACT!, which raises it before it locks the
        /// database.
        /// </summary>
        public event DatabaseLockHandler BeforeDatabaseLock;
    }
}

namespace Act.Framework.Contacts
{
    public class ContactManager
    {
        readonly ActFramework framework;

        internal ContactManager(ActFramework framework)
        {
            this.framework = framework;
        }

        // Both reads open the file again, so contacts that another logon saved are seen too.
        public ContactList GetContacts(Act.Shared.Collections.SortCriteria[] sortCriteria)
        {
            // The sortCriteria argument is ignored here, so contacts come back in dictionary
            // order, unlike ACT!, which sorts by them.
            framework.Load(framework.path);
            return Copies(framework.records.Keys);
        }

        public ContactList GetContactsByID(Act.Shared.Collections.SortCriteria[] sortCriteria, Guid[] ids)
        {
            framework.Load(framework.path);
            return Copies(ids);
        }

        ContactList Copies(IEnumerable<Guid> ids)
        {
            ContactList list = new ContactList();
            foreach (Guid id in ids)
            {
                Dictionary<string, object> fields;
                if (framework.records.TryGetValue(id, out fields))
                    list.Add(new Contact(framework, id, new Dictionary<string, object>(fields)));
            }
            return list;
        }

        public ContactFieldDescriptor GetContactFieldDescriptor(string name, bool realName)
        {
            return new ContactFieldDescriptor(name);
        }

        public Contact CreateContact()
        {
            return new Contact(framework, Guid.Empty, new Dictionary<string, object>());
        }
    }

    public class ContactList : List<Contact>
    {
        /// <summary>The position of the first contact whose field equals the value, else -1.</summary>
        public int Find(ContactFieldDescriptor descriptor, object value)
        {
            return FindIndex(contact => Equals(Convert.ToString(descriptor.GetValue(contact)), Convert.ToString(value)));
        }
    }

    public class Contact
    {
        readonly ActFramework framework;
        internal readonly Dictionary<string, object> values;

        internal Contact(ActFramework framework, Guid id, Dictionary<string, object> values)
        {
            this.framework = framework;
            ID = id;
            this.values = values;
            Fields = new ContactFields(this);
        }

        public Guid ID { get; private set; }
        public ContactFields Fields { get; private set; }

        /// <summary>Saves the contact; a new one gets its ID here. The database file is written.</summary>
        public void Update()
        {
            if (ID == Guid.Empty)
                ID = Guid.NewGuid();
            framework.records[ID] = new Dictionary<string, object>(values);
            framework.Save();
        }
    }

    public class ContactFields
    {
        readonly Contact contact;

        internal ContactFields(Contact contact)
        {
            this.contact = contact;
        }

        public object this[string name, bool realName]
        {
            get { object value; return contact.values.TryGetValue(name, out value) ? value : null; }
            set { contact.values[name] = value; }
        }
    }

    public class ContactFieldDescriptor
    {
        readonly string name;

        internal ContactFieldDescriptor(string name)
        {
            this.name = name;
        }

        public object GetValue(Contact contact)
        {
            return contact.Fields[name, true];
        }

        public void SetValue(Contact contact, object value)
        {
            contact.Fields[name, true] = value;
        }
    }
}
