// The web reference "sforce": a proxy for the Salesforce enterprise SOAP API 20.0, holding only what
// CSalesForce uses. Its address is the setting SalesForce_SforceService_SforceService.
namespace SalesForce.sforce
{
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name = "SoapBinding", Namespace = "urn:enterprise.soap.sforce.com")]
    [XmlInclude(typeof(sObject))]
    public partial class SforceService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Sent as a SOAP header on each call whose method names it in a SoapHeader attribute
        /// (query, queryMore, create, update and logout); a caller sets its sessionId from the
        /// LoginResult before those calls.
        /// </summary>
        public SessionHeader SessionHeaderValue;
        /// <summary>
        /// Sent only with query and queryMore; the batchSize inside it is serialized only when
        /// batchSizeSpecified is true.
        /// </summary>
        public QueryOptions QueryOptionsValue;

        public SforceService()
        {
            // The endpoint comes from application settings, so a config file can point the proxy
            // elsewhere; login does not change Url, so a caller who wants later calls sent to
            // LoginResult.serverUrl has to assign it.
            this.Url = global::SalesForce.Properties.Settings.Default.SalesForce_SforceService_SforceService;
        }

        /// <summary>
        /// No SoapHeader attribute here, so login goes out without a session header; it is the call
        /// that yields one.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = "urn:enterprise.soap.sforce.com", ResponseNamespace = "urn:enterprise.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("result")]
        public LoginResult login(string username, string password)
        {
            // Invoke serializes the arguments inside a wrapped element named after the operation,
            // posts it to Url and returns the response's parts; a SOAP fault comes back as a
            // SoapException, not as a result.
            object[] results = this.Invoke("login", new object[] { username, password });
            return ((LoginResult)(results[0]));
        }

        [SoapHeader("SessionHeaderValue")]
        [SoapHeader("QueryOptionsValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:enterprise.soap.sforce.com", ResponseNamespace = "urn:enterprise.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("result")]
        public QueryResult query(string queryString)
        {
            // The result holds the first batch only; when done is false, its queryLocator feeds
            // queryMore for the next batch.
            object[] results = this.Invoke("query", new object[] { queryString });
            return ((QueryResult)(results[0]));
        }

        [SoapHeader("SessionHeaderValue")]
        [SoapHeader("QueryOptionsValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:enterprise.soap.sforce.com", ResponseNamespace = "urn:enterprise.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("result")]
        public QueryResult queryMore(string queryLocator)
        {
            // A caller loops on this, passing each result's queryLocator, until a result has done
            // set to true.
            object[] results = this.Invoke("queryMore", new object[] { queryLocator });
            return ((QueryResult)(results[0]));
        }

        /// <summary>
        /// Each array item is written as its own sObjects element, and XmlInclude on sObject lets a
        /// Contact or Note go out with its xsi:type.
        /// </summary>
        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:enterprise.soap.sforce.com", ResponseNamespace = "urn:enterprise.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("result")]
        public SaveResult[] create([XmlElement("sObjects")] sObject[] sObjects)
        {
            object[] results = this.Invoke("create", new object[] { sObjects });
            // The service answers with one SaveResult per object sent, in the same order, so
            // results[i] belongs to sObjects[i].
            return ((SaveResult[])(results[0]));
        }

        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:enterprise.soap.sforce.com", ResponseNamespace = "urn:enterprise.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("result")]
        public SaveResult[] update([XmlElement("sObjects")] sObject[] sObjects)
        {
            // Same shape as create, but each object needs its Id set to name the record it
            // changes.
            object[] results = this.Invoke("update", new object[] { sObjects });
            return ((SaveResult[])(results[0]));
        }

        [SoapHeader("SessionHeaderValue")]
        [SoapDocumentMethod("", RequestNamespace = "urn:enterprise.soap.sforce.com", ResponseNamespace = "urn:enterprise.soap.sforce.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void logout()
        {
            // No result comes back; the session id in SessionHeaderValue is the one being ended.
            this.Invoke("logout", new object[0]);
        }
    }

    [XmlType(Namespace = "urn:enterprise.soap.sforce.com")]
    [XmlRoot(Namespace = "urn:enterprise.soap.sforce.com", IsNullable = false)]
    public partial class SessionHeader : SoapHeader
    {
        public string sessionId;
    }

    [XmlType(Namespace = "urn:enterprise.soap.sforce.com")]
    [XmlRoot(Namespace = "urn:enterprise.soap.sforce.com", IsNullable = false)]
    public partial class QueryOptions : SoapHeader
    {
        public int batchSize;

        /// <summary>
        /// XmlSerializer's Specified pattern: while this is false, batchSize is left out of the
        /// header whatever its value.
        /// </summary>
        [XmlIgnore]
        public bool batchSizeSpecified;
    }

    [XmlType(Namespace = "urn:enterprise.soap.sforce.com")]
    public partial class LoginResult
    {
        public bool passwordExpired;
        public string serverUrl;
        /// <summary>
        /// The value callers copy into SessionHeader.sessionId.
        /// </summary>
        public string sessionId;
    }

    [XmlType(Namespace = "urn:enterprise.soap.sforce.com")]
    public partial class QueryResult
    {
        public bool done;

        /// <summary>
        /// Null once the last batch has been returned.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string queryLocator;

        [XmlElement("records")]
        public sObject[] records;

        /// <summary>
        /// Total number of rows the query matched, which can be more than records holds in one
        /// batch.
        /// </summary>
        public int size;
    }

    [XmlInclude(typeof(Contact))]
    [XmlInclude(typeof(Note))]
    [XmlType(Namespace = "urn:sobject.enterprise.soap.sforce.com")]
    public partial class sObject
    {
        /// <summary>
        /// Names of fields for the service to clear on create or update.
        /// </summary>
        [XmlElement("fieldsToNull", IsNullable = true)]
        public string[] fieldsToNull;

        [XmlElement(IsNullable = true)]
        public string Id;
    }

    [XmlType(Namespace = "urn:sobject.enterprise.soap.sforce.com")]
    public partial class Contact : sObject
    {
        /// <summary>
        /// DataType date writes only the yyyy-MM-dd part, so any time of day is dropped; null
        /// becomes xsi:nil.
        /// </summary>
        [XmlElement(DataType = "date", IsNullable = true)]
        public DateTime? Birthdate;
        [XmlElement(IsNullable = true)]
        public string Department;
        [XmlElement(IsNullable = true)]
        public string Email;
        [XmlElement(IsNullable = true)]
        public string Fax;
        [XmlElement(IsNullable = true)]
        public string FirstName;
        [XmlElement(IsNullable = true)]
        public string HomePhone;
        [XmlElement(IsNullable = true)]
        public string LastName;
        [XmlElement(IsNullable = true)]
        public string MailingCity;
        [XmlElement(IsNullable = true)]
        public string MailingCountry;
        [XmlElement(IsNullable = true)]
        public string MailingPostalCode;
        [XmlElement(IsNullable = true)]
        public string MailingState;
        [XmlElement(IsNullable = true)]
        public string MailingStreet;
        [XmlElement(IsNullable = true)]
        public string MobilePhone;
        [XmlElement(IsNullable = true)]
        public string Name;
        [XmlElement(IsNullable = true)]
        public string OtherCity;
        [XmlElement(IsNullable = true)]
        public string OtherCountry;
        [XmlElement(IsNullable = true)]
        public string OtherPhone;
        [XmlElement(IsNullable = true)]
        public string OtherPostalCode;
        [XmlElement(IsNullable = true)]
        public string OtherState;
        [XmlElement(IsNullable = true)]
        public string OtherStreet;
        [XmlElement(IsNullable = true)]
        public string Phone;
        [XmlElement(IsNullable = true)]
        public string Title;
    }

    [XmlType(Namespace = "urn:sobject.enterprise.soap.sforce.com")]
    public partial class Note : sObject
    {
        [XmlElement(IsNullable = true)]
        public string Body;
        [XmlElement(IsNullable = true)]
        public string OwnerId;
        /// <summary>
        /// The Id of the record the note hangs under, such as a Contact.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string ParentId;
        [XmlElement(IsNullable = true)]
        public string Title;
    }

    [XmlType(Namespace = "urn:enterprise.soap.sforce.com")]
    public partial class SaveResult
    {
        [XmlElement("errors")]
        public Error[] errors;

        [XmlElement(IsNullable = true)]
        public string id;

        /// <summary>
        /// When false, errors says why; each Error gives a statusCode, a message and the fields
        /// involved.
        /// </summary>
        public bool success;
    }

    [XmlType(Namespace = "urn:enterprise.soap.sforce.com")]
    public partial class Error
    {
        /// <summary>
        /// Names of the fields that caused the error, possibly none.
        /// </summary>
        [XmlElement("fields")]
        public string[] fields;

        public string message;

        public string statusCode;
    }
}
