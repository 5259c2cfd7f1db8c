/*
 * Declares a COM interface with a fixed GUID for reading and writing contact records as flat
 * string properties. Logon is the only method that returns a value, so callers must pass inputs
 * and read results through the properties: set fields, call a method, then read Ret or the fields.
 */
using System.Runtime.InteropServices;

namespace ActLibrary
{
    #region interface IActSync
    /// <summary>
    /// The GUID is the COM interface identifier that registered clients bind to, so changing it
    /// cuts them off.
    /// </summary>
    [GuidAttribute("9DC08135-79F9-40f7-9949-11140B1E0CBE")]
    public interface IActSync    {
        #region COM interface methods
        /// <summary>
        /// Logon's int is the only direct return value in the interface.
        /// </summary>
        int Logon();
        void GetActData();
        void UpdateActData();
        void AddContact();
        void GetActDataByID();
        #endregion COM interface methods

        #region COM interface properties (read-only)
        /// <summary>
        /// Ret has only a getter, so callers can read it but never set it.
        /// </summary>
        int Ret{ get; }
        #endregion COM interface properties (read-only)

        #region COM interface properties (read-write)
        /// <summary>
        /// A client can set ContactIndex, but ContactCount has no setter, so callers cannot change
        /// it.
        /// </summary>
        int ContactIndex { get; set; }
        int ContactCount { get; }

        /// <summary>
        /// Logon takes no parameters, so any path or credentials it needs can reach it only through
        /// these setters.
        /// </summary>
        string PADFilePath { get; set; }
        string ActUserName { get; set; }
        string UserPassword { get; set; }

        /// <summary>
        /// Each contact field below has both a getter and a setter, so one record moves in and out
        /// of the object field by field.
        /// </summary>
        string UniqueID { get; set; }
        string Name { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string MiddleName { get; set; }
        string Title { get; set; }
        string NamePrefix { get; set; }
        string NameSuffix { get; set; }
        string Salutation { get; set; }
        string Company { get; set; }
        string Department { get; set; }

        string Address1 { get; set; }
        string Address2 { get; set; }
        string Address3 { get; set; }
        string City { get; set; }
        string State { get; set; }
        string Zip { get; set; }
        string Country { get; set; }

        string HomeAddress1 { get; set; }
        string HomeAddress2 { get; set; }
        string HomeAddress3 { get; set; }
        string HomeCity { get; set; }
        string HomeState { get; set; }
        string HomeZip { get; set; }
        string HomeCountry { get; set; }

        string Phone { get; set; }
        string PhoneExt { get; set; }
        string MobilePhone { get; set; }
        string MobileExt { get; set; }
        string AltPhone { get; set; }
        string AltPhoneExt { get; set; }
        string Fax { get; set; }
        string FaxExt { get; set; }
        string HomePhone { get; set; }
        string HomePhoneExt { get; set; }
        string Pager { get; set; }
        string PagerExt { get; set; }

        string URL { get; set; }
        string Email { get; set; }
        string PersonalEmail { get; set; }

        string User1 { get; set; }
        string User2 { get; set; }
        string User3 { get; set; }
        string User4 { get; set; }
        string User5 { get; set; }
        string User6 { get; set; }
        string User7 { get; set; }
        string User8 { get; set; }
        string User9 { get; set; }
        /// <summary>
        /// Adding or reordering members changes the method layout that existing COM clients rely
        /// on.
        /// </summary>
        string User10 { get; set; }
        #endregion COM interface properties (read-write)
    }
    #endregion interface IActSync
}
