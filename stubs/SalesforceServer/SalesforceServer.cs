// Stand-in for Salesforce's SOAP service (enterprise API), which can't be had here. It listens on
// 127.0.0.1 and speaks what SalesForce's proxy sends: login, query, queryMore, create, update
// and logout, for Contact and Note records kept in memory. One user name and password may log on.
// Usage: SalesforceServer <port> <user name> <password>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace SalesforceStub
{
    public class SalesforceServer
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string ApiNs = "urn:enterprise.soap.sforce.com";
        const string ObjectNs = "urn:sobject.enterprise.soap.sforce.com";
        const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";

        class SoapFault : Exception
        {
            public SoapFault(string code, string message) : base(message) { Code = code; }
            public string Code;
        }

        class Record
        {
            public string Type;
            public Dictionary<string, string> Fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        class Cursor
        {
            public List<Record> Records;
            public string[] Fields;
            public int Position;
        }

        readonly HttpListener listener = new HttpListener();
        readonly string user, password, url;
        readonly HashSet<string> sessions = new HashSet<string>();
        readonly List<Record> records = new List<Record>();
        readonly Dictionary<string, Cursor> cursors = new Dictionary<string, Cursor>();
        int lastId;

        public SalesforceServer(int port, string user, string password)
        {
            this.user = user;
            this.password = password;
            url = "http://127.0.0.1:" + port + "/services/Soap/c/20.0";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        /// <summary>The login address, for the setting SalesForce_SforceService_SforceService.</summary>
        public string Url { get { return url; } }

        public static void Main(string[] args)
        {
            SalesforceServer server = new SalesforceServer(int.Parse(args[0]), args[1], args[2]);
            server.Start();
            Console.WriteLine("Salesforce stand-in listening on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string response;
                try
                {
                    XmlDocument request = new XmlDocument();
                    request.Load(context.Request.InputStream);
                    response = Envelope(Handle(request));
                    context.Response.StatusCode = 200;
                }
                catch (SoapFault fault)
                {
                    response = Envelope(w =>
                    {
                        w.WriteStartElement("soapenv", "Fault", SoapNs);
                        w.WriteAttributeString("xmlns", "sf", null, "urn:fault.enterprise.soap.sforce.com");
                        w.WriteElementString("faultcode", "", "sf:" + fault.Code);
                        w.WriteElementString("faultstring", "", fault.Code + ": " + fault.Message);
                        w.WriteEndElement();
                    });
                    context.Response.StatusCode = 500;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(response);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static string Envelope(Action<XmlWriter> body)
        {
            StringBuilder text = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("soapenv", "Envelope", SoapNs);
                w.WriteAttributeString("xmlns", "xsi", null, XsiNs);
                w.WriteAttributeString("xmlns", "sf", null, ObjectNs);
                w.WriteStartElement("soapenv", "Body", SoapNs);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return text.ToString();
        }

        static string Text(XmlNode parent, string name)
        {
            XmlNode node = parent == null ? null : parent.SelectSingleNode("*[local-name()='" + name + "']");
            return node == null ? null : node.InnerText;
        }

        Action<XmlWriter> Handle(XmlDocument request)
        {
            XmlNode header = request.SelectSingleNode("/*/*[local-name()='Header']");
            XmlElement call = (XmlElement)request.SelectSingleNode("/*/*[local-name()='Body']/*");
            if (call.LocalName == "login")
                return Login(Text(call, "username"), Text(call, "password"));

            string session = Text(header == null ? null : header.SelectSingleNode("*[local-name()='SessionHeader']"), "sessionId");
            // Sessions stay valid until logout and never time out here, whereas real Salesforce
            // sessions expire after a period of inactivity.
            if (session == null || !sessions.Contains(session))
                throw new SoapFault("INVALID_SESSION_ID", "Invalid Session ID found in SessionHeader");
            string batch = Text(header.SelectSingleNode("*[local-name()='QueryOptions']"), "batchSize");
            // The batch size is taken exactly as sent. The real service treats it as a hint,
            // within a minimum of 200 and a maximum of 2000.
            int batchSize = batch == null ? 500 : int.Parse(batch);

            switch (call.LocalName)
            {
                case "query":
                    return Respond("query", QueryBatch(Query(Text(call, "queryString")), batchSize));
                case "queryMore":
                    string locator = Text(call, "queryLocator");
                    if (locator == null || !cursors.ContainsKey(locator))
                        throw new SoapFault("INVALID_QUERY_LOCATOR", "invalid query locator");
                    return Respond("queryMore", QueryBatch(locator, batchSize));
                case "create":
                case "update":
                    List<Action<XmlWriter>> results = new List<Action<XmlWriter>>();
                    foreach (XmlElement sObject in call.SelectNodes("*[local-name()='sObjects']"))
                        results.Add(Save(sObject, call.LocalName == "create"));
                    return Respond(call.LocalName, results.ToArray());
                case "logout":
                    sessions.Remove(session);
                    return Respond("logout");
            }
            throw new SoapFault("UNKNOWN_EXCEPTION", "Unsupported call " + call.LocalName);
        }

        static Action<XmlWriter> Respond(string call, params Action<XmlWriter>[] results)
        {
            return w =>
            {
                w.WriteStartElement(call + "Response", ApiNs);
                foreach (Action<XmlWriter> result in results)
                {
                    w.WriteStartElement("result", ApiNs);
                    result(w);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            };
        }

        Action<XmlWriter> Login(string userName, string userPassword)
        {
            if (userName != user || userPassword != password)
                throw new SoapFault("INVALID_LOGIN", "Invalid username, password, security token; or user locked out.");
            string session = Guid.NewGuid().ToString("N");
            sessions.Add(session);
            // The result carries only passwordExpired, serverUrl and sessionId. A real login
            // result also carries userId and userInfo.
            return Respond("login", w =>
            {
                w.WriteElementString("passwordExpired", ApiNs, "false");
                w.WriteElementString("serverUrl", ApiNs, url);
                w.WriteElementString("sessionId", ApiNs, session);
            });
        }

        static readonly Regex select = new Regex(@"^\s*select\s+(.+?)\s+from\s+(\w+)(?:\s+where\s+(.+?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex condition = new Regex(@"\G\s*(?:and\s+)?([\w.]+)\s*=\s*'((?:[^'\\]|\\.)*)'\s*", RegexOptions.IgnoreCase);

        /// <summary>Runs "select fields from Type [where f = 'v' and ...]"; gives the cursor's locator.</summary>
        string Query(string soql)
        {
            Match match = select.Match(soql ?? "");
            if (!match.Success)
                throw new SoapFault("MALFORMED_QUERY", "unexpected query: " + soql);
            string type = match.Groups[2].Value;
            Func<string, string> fieldName = name => name.StartsWith(type + ".", StringComparison.OrdinalIgnoreCase) ? name.Substring(type.Length + 1) : name;
            Dictionary<string, string> where = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string conditions = match.Groups[3].Value;
            int end = 0;
            // Only "field = 'value'" tests joined by "and" are understood. OR, LIKE, ORDER BY,
            // LIMIT and relationship fields such as Account.Name, all valid in real SOQL, end here
            // as MALFORMED_QUERY.
            for (Match c = condition.Match(conditions); c.Success && c.Index == end; c = c.NextMatch())
            {
                where[fieldName(c.Groups[1].Value)] = Regex.Replace(c.Groups[2].Value, @"\\(.)", "$1");
                end = c.Index + c.Length;
            }
            if (end != conditions.Length)
                throw new SoapFault("MALFORMED_QUERY", "unexpected condition: " + conditions);

            string locator = Guid.NewGuid().ToString("N");
            cursors[locator] = new Cursor
            {
                Fields = match.Groups[1].Value.Split(',').Select(f => fieldName(f.Trim())).ToArray(),
                Records = records.Where(r => r.Type.Equals(type, StringComparison.OrdinalIgnoreCase)
                    && where.All(w => r.Fields.ContainsKey(w.Key) && r.Fields[w.Key] == w.Value)).ToList()
            };
            return locator;
        }

        Action<XmlWriter> QueryBatch(string locator, int batchSize)
        {
            Cursor cursor = cursors[locator];
            List<Record> batch = cursor.Records.Skip(cursor.Position).Take(batchSize).ToList();
            cursor.Position += batch.Count;
            bool done = cursor.Position >= cursor.Records.Count;
            if (done)
                cursors.Remove(locator);
            return w =>
            {
                w.WriteElementString("done", ApiNs, done ? "true" : "false");
                w.WriteStartElement("queryLocator", ApiNs);
                if (done)
                    w.WriteAttributeString("nil", XsiNs, "true");
                else
                    w.WriteString(locator);
                w.WriteEndElement();
                foreach (Record record in batch)
                {
                    w.WriteStartElement("records", ApiNs);
                    w.WriteAttributeString("type", XsiNs, "sf:" + record.Type);
                    foreach (string field in cursor.Fields)
                    {
                        string value;
                        w.WriteStartElement(field, ObjectNs);
                        if (record.Fields.TryGetValue(field, out value))
                            w.WriteString(value);
                        else
                            w.WriteAttributeString("nil", XsiNs, "true");
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteElementString("size", ApiNs, cursor.Records.Count.ToString());
            };
        }

        Action<XmlWriter> Save(XmlElement sObject, bool create)
        {
            string type = sObject.GetAttribute("type", XsiNs);
            type = type.Substring(type.IndexOf(':') + 1);
            string id = Text(sObject, "Id");
            // An update must give the full 18-character Id exactly. The real API also accepts the
            // 15-character form.
            Record record = create ? new Record { Type = type } : records.FirstOrDefault(r => r.Type == type && r.Fields["Id"] == id);
            if (record == null)
                return SaveError("INVALID_ID_FIELD", "No such " + type + " with id " + id, "Id");

            Dictionary<string, string> fields = new Dictionary<string, string>(record.Fields, StringComparer.OrdinalIgnoreCase);
            foreach (XmlElement field in sObject.ChildNodes.OfType<XmlElement>())
                if (field.LocalName != "Id" && field.LocalName != "Name" && field.LocalName != "fieldsToNull" && field.GetAttribute("nil", XsiNs) != "true")
                    fields[field.LocalName] = field.InnerText;
            foreach (XmlElement field in sObject.SelectNodes("*[local-name()='fieldsToNull']"))
                fields.Remove(field.InnerText);
            if (type == "Contact")
            {
                string lastName;
                if (!fields.TryGetValue("LastName", out lastName) || lastName.Trim() == "")
                    return SaveError("REQUIRED_FIELD_MISSING", "Required fields are missing: [LastName]", "LastName");
                string firstName;
                fields["Name"] = ((fields.TryGetValue("FirstName", out firstName) ? firstName + " " : "") + lastName).Trim();
            }
            if (create)
            {
                // Create accepts any type name and gives every type but Contact the 002 prefix.
                // The real service rejects types it doesn't know with INVALID_TYPE.
                fields["Id"] = (type == "Contact" ? "003" : "002") + (++lastId).ToString("D12") + "AAA";
                records.Add(record);
            }
            record.Fields = fields;
            return w =>
            {
                w.WriteElementString("id", ApiNs, fields["Id"]);
                w.WriteElementString("success", ApiNs, "true");
            };
        }

        static Action<XmlWriter> SaveError(string statusCode, string message, string field)
        {
            return w =>
            {
                w.WriteStartElement("errors", ApiNs);
                w.WriteElementString("fields", ApiNs, field);
                w.WriteElementString("message", ApiNs, message);
                w.WriteElementString("statusCode", ApiNs, statusCode);
                w.WriteEndElement();
                w.WriteStartElement("id", ApiNs);
                w.WriteAttributeString("nil", XsiNs, "true");
                w.WriteEndElement();
                w.WriteElementString("success", ApiNs, "false");
            };
        }
    }
}
