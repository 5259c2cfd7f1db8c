/*
 * Holds one contact database session and one contact record for COM clients, and moves that record
 * between the public string fields and the database. Logon opens the database from the stored path
 * and credentials, then loads a snapshot list of contacts. FindContactInList and GetActData work
 * on positions in that snapshot, while GetActDataByID fetches one contact by its ID string. The
 * two read methods copy column values into the string fields. AddContact and UpdateActData copy
 * those fields back onto a new or existing contact and save it. Every method uses the framework
 * object that Logon creates, so Logon has to succeed before any other call.
 */
using System;
using System.Runtime.InteropServices;
using Act.Framework;
using Act.Framework.Contacts;

namespace ActLibrary
{
    /// <summary>
    /// The fixed Guid gives the COM class a stable identity, so registered clients keep binding to
    /// it across rebuilds. Changing it breaks existing registrations. The instance is stateful:
    /// Logon must succeed first, and the properties act as the single record that the read methods
    /// fill and the write methods consume.
    /// </summary>
    [Guid("576CE4EE-C143-4fe8-A19D-0261207F9F29")]
    public class CActSync : IActSync
    {
        /// <summary>
        /// Nothing in this class assigns nRet, so Ret always reports 0.
        /// </summary>
        public int nRet;
        /// <summary>
        /// This is the zero-based position into the list loaded at logon, and it is used by
        /// GetActData. The caller sets it, and it is not range-checked.
        /// </summary>
        public int nContactIndex;
        /// <summary>
        /// This is set only by RetrieveContactList, which Logon calls.
        /// </summary>
        public int nContactCount;
        
        /// <summary>
        /// This field is null until Logon runs. Every other method dereferences it.
        /// </summary>
        private ActFramework ACTFM;
        /// <summary>
        /// This is filled by RetrieveContactList. FindContactInList and GetActData both work on
        /// this snapshot, so positions returned by one are valid for the other only while the list
        /// is unchanged.
        /// </summary>
        private ContactList cList;

        /// <summary>
        /// These are the logon inputs read by Logon. An empty password chooses the path-only logon.
        /// </summary>
        public string sPADFilePath = "";
        /// <summary>
        /// This is passed only as the second argument of the three-argument LogOn, which runs when
        /// UserPassword is non-empty. With an empty password, no method here reads this value.
        /// </summary>
        public string sActUserName = "";
        /// <summary>
        /// Logon reads this on every call and nothing clears it, so a second Logon reuses the same
        /// value unless the caller changes it. String.IsNullOrEmpty treats a null here the same as
        /// an empty string, so a null password does not throw in Logon.
        /// </summary>
        public string sUserPassword = "";

        /// <summary>
        /// This holds the contact ID as a Guid string. It is the input to GetActDataByID and
        /// UpdateActData, and it is rewritten by GetActData, GetActDataByID and UpdateActData. An
        /// empty value makes UpdateActData insert a new contact.
        /// </summary>
        public string sUniqueID = "";
        /// <summary>
        /// Each field defaults to "" and the read methods reset it to "" on a failed read, so it is
        /// never null unless a caller assigns null. UpdateActData reads Length on every field it
        /// writes, and a null there throws.
        /// </summary>
        public string sName = "";
        /// <summary>
        /// The name parts start here. Both read methods fill First, Middle, Last, NamePrefix and
        /// NameSuffix from the FIRSTNAME, MIDDLENAME, LASTNAME, NAMEPREFIX and NAMESUFFIX columns.
        /// Of the two write methods, only AddContact writes these five back.
        /// </summary>
        public string sFirstName = "";
        public string sMiddleName = "";
        public string sLastName = "";
        /// <summary>
        /// This maps to the TBL_CONTACT.JOBTITLE column, not to a column named after the property.
        /// Any new field added to the four data methods must use the column name, as the existing
        /// blocks do.
        /// </summary>
        public string sTitle = "";
        public string sNamePrefix = "";
        public string sNameSuffix = "";
        public string sSalutation = "";
        /// <summary>
        /// This maps to TBL_CONTACT.COMPANYNAME in all four data methods.
        /// </summary>
        public string sCompany = "";
        public string sDepartment = "";
        /// <summary>
        /// The unprefixed address fields are the business address. Address1 to Address3 map to
        /// BUSINESS_LINE1 to BUSINESS_LINE3, and City, State, Zip and Country map to the BUSINESS_
        /// columns of the same kind.
        /// </summary>
        public string sAddress1 = "";
        public string sAddress2 = "";
        public string sAddress3 = "";
        public string sCity = "";
        public string sState = "";
        /// <summary>
        /// This maps to TBL_CONTACT.BUSINESS_POSTALCODE. On a read it holds whatever ToString
        /// returns for the stored value.
        /// </summary>
        public string sZip = "";
        /// <summary>
        /// This maps to TBL_CONTACT.BUSINESS_COUNTRYNAME, so it carries the text stored in that
        /// column.
        /// </summary>
        public string sCountry = "";
        /// <summary>
        /// The Home fields mirror the business address group against the HOME_LINE1 to HOME_LINE3,
        /// HOME_CITY, HOME_STATE, HOME_POSTALCODE and HOME_COUNTRYNAME columns.
        /// </summary>
        public string sHomeAddress1 = "";
        public string sHomeAddress2 = "";
        public string sHomeAddress3 = "";
        public string sHomeCity = "";
        public string sHomeState = "";
        public string sHomeZip = "";
        public string sHomeCountry = "";
        /// <summary>
        /// Each phone number is paired with an extension field, and that field maps to the _SUFFIX
        /// column of the same group. Phone and PhoneExt map to BUSINESS_PHONE and BUSINESS_SUFFIX.
        /// Mobile, Alt, Fax, HomePhone and Pager follow the same pattern with the MOBILE,
        /// ALTERNATE, FAX, HOME and PAGER prefixes.
        /// </summary>
        public string sPhone = "";
        public string sPhoneExt = "";
        public string sMobilePhone = "";
        public string sMobileExt = "";
        public string sAltPhone = "";
        public string sAltPhoneExt = "";
        public string sFax = "";
        public string sFaxExt = "";
        public string sHomePhone = "";
        public string sHomePhoneExt = "";
        public string sPager = "";
        public string sPagerExt = "";
        /// <summary>
        /// This maps to TBL_CONTACT.CONTACTWEBADDRESS.
        /// </summary>
        public string sURL = "";
        /// <summary>
        /// This maps to TBL_CONTACT.BUSINESS_EMAIL. PersonalEmail on the next line maps to
        /// PERSONAL_EMAIL, so the two addresses are never swapped or merged.
        /// </summary>
        public string sEmail = "";
        public string sPersonalEmail = "";
        /// <summary>
        /// NoteList is not read or written by any method shown here. It only carries whatever the
        /// caller assigns.
        /// </summary>
        public string sNoteList = "";
        /// <summary>
        /// User1 to User10 map one to one onto the TBL_CONTACT.USER1 to USER10 columns with the
        /// same number. All four data methods handle them in that order.
        /// </summary>
        public string sUser1 = "";
        public string sUser2 = "";
        public string sUser3 = "";
        public string sUser4 = "";
        public string sUser5 = "";
        public string sUser6 = "";
        public string sUser7 = "";
        public string sUser8 = "";
        public string sUser9 = "";
        public string sUser10 = "";

        #region Properties

        /// <summary>
        /// Properties expose the public fields for COM clients through IActSync. The fields and
        /// properties share storage, so setting either one changes both.
        /// </summary>
        public int Ret { get { return nRet; } }
        /// <summary>
        /// Setting the index only stores it, and nothing is loaded until GetActData runs. A value
        /// taken from FindContactInList refers to the current snapshot, so a later
        /// RetrieveContactList or Logon can make it point at another contact.
        /// </summary>
        public int ContactIndex { get { return nContactIndex; } set { nContactIndex = value; } }
        /// <summary>
        /// Read-only, because the count comes only from the list that RetrieveContactList loads.
        /// </summary>
        public int ContactCount { get { return nContactCount; } }        
        /// <summary>
        /// Only Logon reads this value. Changing it while a session is open has no effect until
        /// Logon runs again, and that call logs off the current session before opening the new
        /// path.
        /// </summary>
        public string PADFilePath { get { return sPADFilePath; } set { sPADFilePath = value; } }        
        /// <summary>
        /// This is read only on the three-argument logon path, so setting it alone does not change
        /// how Logon connects. UserPassword must also be non-empty.
        /// </summary>
        public string ActUserName { get { return sActUserName; } set { sActUserName = value; } }
        /// <summary>
        /// The getter returns the stored value unchanged. Logon compares it only with null and the
        /// empty string to choose the logon overload.
        /// </summary>
        public string UserPassword { get { return sUserPassword; } set { sUserPassword = value; } }

        /// <summary>
        /// Before GetActDataByID, this value picks the contact to load. Before UpdateActData, an
        /// empty value means insert and a non-empty one means update. Both methods parse it with
        /// the Guid constructor, so it must be in a form that constructor accepts.
        /// </summary>
        public string UniqueID { get { return sUniqueID; } set { sUniqueID = value; } }
        /// <summary>
        /// This is backed by the FULLNAME column. Through UpdateActData, this is the only name
        /// value that reaches the database. Edits to the separate name parts are stored only
        /// through AddContact.
        /// </summary>
        public string Name { get { return sName; } set { sName = value; } }
        public string FirstName { get { return sFirstName; } set { sFirstName = value; } }
        public string MiddleName { get { return sMiddleName; } set { sMiddleName = value; } }
        public string LastName { get { return sLastName; } set { sLastName = value; } }
        public string Title { get { return sTitle; } set { sTitle = value; } }
        public string NamePrefix { get { return sNamePrefix; } set { sNamePrefix = value; } }
        public string NameSuffix { get { return sNameSuffix; } set { sNameSuffix = value; } }
        /// <summary>
        /// This maps to TBL_CONTACT.SALUTATION. Unlike the separate name parts, UpdateActData
        /// writes it whenever it is non-empty.
        /// </summary>
        public string Salutation { get { return sSalutation; } set { sSalutation = value; } }
        public string Company { get { return sCompany; } set { sCompany = value; } }

        /// <summary>
        /// This maps to TBL_CONTACT.DEPARTMENT in all four data methods.
        /// </summary>
        public string Department { get { return sDepartment; } set { sDepartment = value; } }
        public string Address1 { get { return sAddress1; } set { sAddress1 = value; } }
        public string Address2 { get { return sAddress2; } set { sAddress2 = value; } }
        public string Address3 { get { return sAddress3; } set { sAddress3 = value; } }
        public string City { get { return sCity; } set { sCity = value; } }
        public string State { get { return sState; } set { sState = value; } }
        public string Zip { get { return sZip; } set { sZip = value; } }
        public string Country { get { return sCountry; } set { sCountry = value; } }
        public string HomeAddress1 { get { return sHomeAddress1; } set { sHomeAddress1 = value; } }

        public string HomeAddress2 { get { return sHomeAddress2; } set { sHomeAddress2 = value; } }
        public string HomeAddress3 { get { return sHomeAddress3; } set { sHomeAddress3 = value; } }
        public string HomeCity { get { return sHomeCity; } set { sHomeCity = value; } }
        public string HomeState { get { return sHomeState; } set { sHomeState = value; } }
        public string HomeZip { get { return sHomeZip; } set { sHomeZip = value; } }
        public string HomeCountry { get { return sHomeCountry; } set { sHomeCountry = value; } }
        /// <summary>
        /// The Ext properties hold the _SUFFIX column of the matching phone. For example, MobileExt
        /// pairs with MOBILE_SUFFIX, not with a column named for extensions.
        /// </summary>
        public string Phone { get { return sPhone; } set { sPhone = value; } }
        public string PhoneExt { get { return sPhoneExt; } set { sPhoneExt = value; } }
        public string MobilePhone { get { return sMobilePhone; } set { sMobilePhone = value; } }
        public string MobileExt { get { return sMobileExt; } set { sMobileExt = value; } }

        public string AltPhone { get { return sAltPhone; } set { sAltPhone = value; } }
        public string AltPhoneExt { get { return sAltPhoneExt; } set { sAltPhoneExt = value; } }
        public string Fax { get { return sFax; } set { sFax = value; } }
        public string FaxExt { get { return sFaxExt; } set { sFaxExt = value; } }
        public string HomePhone { get { return sHomePhone; } set { sHomePhone = value; } }
        public string HomePhoneExt { get { return sHomePhoneExt; } set { sHomePhoneExt = value; } }
        public string Pager { get { return sPager; } set { sPager = value; } }
        public string PagerExt { get { return sPagerExt; } set { sPagerExt = value; } }
        public string URL { get { return sURL; } set { sURL = value; } }
        public string Email { get { return sEmail; } set { sEmail = value; } }

        /// <summary>
        /// This maps to TBL_CONTACT.PERSONAL_EMAIL. Email, two lines above, carries the business
        /// address.
        /// </summary>
        public string PersonalEmail { get { return sPersonalEmail; } set { sPersonalEmail = value; } }
        public string NoteList { get { return sNoteList; } set { sNoteList = value; } }
        /// <summary>
        /// Each User property pairs with the TBL_CONTACT.USERn column of the same number, in both
        /// read methods and both write methods.
        /// </summary>
        public string User1 { get { return sUser1; } set { sUser1 = value; } }
        public string User2 { get { return sUser2; } set { sUser2 = value; } }
        public string User3 { get { return sUser3; } set { sUser3 = value; } }
        public string User4 { get { return sUser4; } set { sUser4 = value; } }
        public string User5 { get { return sUser5; } set { sUser5 = value; } }
        public string User6 { get { return sUser6; } set { sUser6 = value; } }
        public string User7 { get { return sUser7; } set { sUser7 = value; } }
        public string User8 { get { return sUser8; } set { sUser8 = value; } }
        public string User9 { get { return sUser9; } set { sUser9 = value; } }
        public string User10 { get { return sUser10; } set { sUser10 = value; } }

        #endregion

        /// <summary>
        /// Connects to the database named by PADFilePath. The return codes are: 0 on success, -1
        /// when the framework rejects the credentials, and -2 for any other logon failure. A new
        /// ActFramework is created on every call and replaces any earlier one, which is logged off
        /// first. ACTFM must be set before any other method on this class runs. On success, the
        /// full contact list is loaded and ContactCount is set from it.
        /// </summary>
        public int Logon()
        {
            // The old framework is logged off only when it reports an open session. A framework
            // left over from a failed logon is not logged on, so it is replaced without a LogOff
            // call.
            if (ACTFM != null && ACTFM.IsLoggedOn) ACTFM.LogOff();
            // The new framework is assigned before the logon attempt. When LogOn throws, ACTFM
            // therefore holds a framework that is not logged on, while cList and ContactCount keep
            // what the last successful Logon loaded.
            ACTFM = new ActFramework();

            // Only the LogOn call is inside this try. Creating the framework above and loading the
            // list below are not covered, so exceptions from either of them reach the caller
            // instead of a return code.
            try
            {
                // An empty or null password selects the logon that takes only the database path.
                // ActUserName is ignored in that case, even when it is set.
                if (String.IsNullOrEmpty(sUserPassword))
                {
                    // Any exception from this one-argument call lands in the catch below and
                    // becomes -1 or -2, depending only on the exception's type name.
                    ACTFM.LogOn(sPADFilePath);
                }
                else
                {
                    // The three stored strings are passed exactly as set, with no trimming.
                    // Surrounding spaces in the user name or password reach the framework
                    // unchanged.
                    ACTFM.LogOn(sPADFilePath, sActUserName, sUserPassword);
                }
            }
            catch (Exception exc)
            {
                // The exception is matched by its type name rather than by catching the type. A
                // different exception that happened to have the same name would also map to -1.
                Type exceptionType = exc.GetType();
                // Only the short type name is compared, without its namespace. A class derived
                // from that exception has its own name, so it maps to -2 rather than -1.
                if (exceptionType.Name == "InvalidLogonException")
                {
                    // The exception object is dropped here. A COM caller learns only that the
                    // credentials were refused, with no message or inner detail.
                    return -1;
                }
                else
                {
                    // Every other exception type ends here with -2, and its message is discarded
                    // as well. The caller cannot tell these failures apart.
                    return -2;
                }
            }

            // This step is outside the try block. A failure while loading the list after a
            // successful logon is not turned into -1 or -2; it propagates to the caller.
            // RetrieveContactList also sets ContactCount from the list it loads.
            RetrieveContactList();
            // This return is reached only when both the logon and the list load above finished
            // without throwing. A caller can then rely on ContactCount and ContactIndex referring
            // to a loaded list.
            return 0;
        }

        /// <summary>
        /// Reloads cList with every contact, unsorted, because null is passed as the sort criteria.
        /// ContactIndex values obtained before the reload may point at a different contact
        /// afterwards. This method always returns true, and any failure surfaces as an exception.
        /// </summary>
        public Boolean RetrieveContactList()
        {
            // The cast to SortCriteria[] picks the GetContacts overload that takes sort criteria.
            // A bare null would leave the overload choice ambiguous.
            cList = ACTFM.Contacts.GetContacts((Act.Shared.Collections.SortCriteria[])null);
            // The count is copied once per load. ContactCount reports this stored number until the
            // next RetrieveContactList runs, and GetActData does not compare ContactIndex against
            // it.
            nContactCount = cList.Count;
            // Callers cannot detect failure from this value. If GetContacts throws, the method
            // exits before the assignments above take effect, so cList and ContactCount keep their
            // previous values.
            return true;
        }

        /// <summary>
        /// Returns the position in cList of a contact whose field equals Value, or -1 when none is
        /// found. The position can be passed straight to ContactIndex before calling GetActData.
        /// FieldName is upper-cased and prefixed with the contact table name. For example, "city"
        /// becomes "TBL_CONTACT.CITY". The caller must therefore supply the column name, not the
        /// display name. A null FieldName throws on ToUpper.
        /// </summary>
        public int FindContactInList(string FieldName, string Value)
        {
            // For example, FieldName "business_city" becomes TBL_CONTACT.BUSINESS_CITY. A name
            // that already carries the prefix, such as "TBL_CONTACT.CITY", becomes
            // TBL_CONTACT.TBL_CONTACT.CITY. The lookup passes true as its second argument, as
            // every other descriptor lookup here does.
            ContactFieldDescriptor cFD = ACTFM.Contacts.GetContactFieldDescriptor("TBL_CONTACT." + FieldName.ToUpper(), true);
            // The search runs over the list loaded at logon or by the last RetrieveContactList
            // call. Contacts added since then are not found until the list is reloaded.
            int iIndex = cList.Find(cFD, Value);
            // Both branches return iIndex unchanged, so -1 passes through as the not-found result.
            if (iIndex == -1)
            {
                // -1 keeps the not-found value that Find returns. Callers must test for it before
                // storing the result in ContactIndex, because GetActData uses that index without a
                // check.
                return -1;
            }
            else
            {
                // Only one position is returned. When several contacts hold the same Value, the
                // list's Find decides which one is reported, and the others are not returned.
                return iIndex;
            }
        }

        /// <summary>
        /// Fills every field property from the contact at position ContactIndex in cList. The index
        /// must be between 0 and ContactCount - 1. It is not checked, and an out-of-range value
        /// throws from the list indexer before any property changes. Each field is read on its own,
        /// so one failed or null read leaves that property as an empty string while the rest still
        /// load.
        /// </summary>
        public void GetActData()
        {
            // This lookup is outside any try. If no Logon has succeeded, cList is still null and
            // this line throws before any field property is changed.
            Contact newActContact = cList[nContactIndex];

            // The ID is read before the other fields, so UniqueID is refreshed for the chosen
            // contact even when some later column reads fail.
            try
            {
                // If the ID cannot be read, UniqueID becomes empty. A following UpdateActData call
                // would then create a new contact instead of updating this one.
                sUniqueID = newActContact.ID.ToString();
            }
            catch 
            {
                // Clearing the ID, rather than keeping the previous contact's ID, keeps UniqueID
                // from naming a different record than the one the fields now describe.
                sUniqueID = "";
            }

            // cFD and actObject are shared by every block below. Each try assigns them before
            // using them, and a failed step goes straight to the catch, so a value left from the
            // previous field never reaches the next property.
            ContactFieldDescriptor cFD;
            Object actObject;

            // tblString holds the column name only for the block that sets it. It is assigned just
            // before each try and is not read after the block ends.
            string tblString;

            // Every block below follows the same pattern: look up the descriptor by its
            // table-qualified name, read the value, and convert it to a string. A null value
            // throws on ToString and is caught, so null fields come back as "" rather than null.
            // The callers can then test Length on any property without a null check.
            tblString = "TBL_CONTACT.FULLNAME";
            try
            {
                // The descriptor is looked up again for each field and on each call. Nothing
                // caches it between blocks or between calls. An unknown column name fails at this
                // lookup or at GetValue, and the catch then leaves the property empty.
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                // Any exception from this read is caught by the bare catch below. A column that
                // fails to read therefore looks the same to the caller as a column that holds
                // nothing.
                actObject = cFD.GetValue(newActContact);
                // For non-string fields, the stored text is whatever ToString gives for that
                // value's type.
                sName = actObject.ToString();
            }
            catch { sName = ""; }

            // FIRSTNAME through SALUTATION fill the name parts that AddContact writes back. Of
            // these, UpdateActData writes back only SALUTATION.
            tblString = "TBL_CONTACT.FIRSTNAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sFirstName = actObject.ToString();
            }
            catch { sFirstName = ""; }

            tblString = "TBL_CONTACT.MIDDLENAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sMiddleName = actObject.ToString();
            }
            catch { sMiddleName = ""; }

            tblString = "TBL_CONTACT.LASTNAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sLastName = actObject.ToString();
            }
            catch { sLastName = ""; }

            // Example: for a contact with no job title, GetValue gives null and ToString throws a
            // NullReferenceException. The catch then sets sTitle to "", and the loop of blocks
            // goes on to NAMEPREFIX.
            tblString = "TBL_CONTACT.JOBTITLE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sTitle = actObject.ToString();
            }
            catch { sTitle = ""; }

            tblString = "TBL_CONTACT.NAMEPREFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sNamePrefix = actObject.ToString();
            }
            catch { sNamePrefix = ""; }

            tblString = "TBL_CONTACT.NAMESUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sNameSuffix = actObject.ToString();
            }
            catch { sNameSuffix = ""; }

            tblString = "TBL_CONTACT.SALUTATION";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sSalutation = actObject.ToString();
            }
            catch { sSalutation = ""; }

            // COMPANYNAME fills sCompany, and DEPARTMENT below fills sDepartment. Both are later
            // written back by either write method when non-empty.
            tblString = "TBL_CONTACT.COMPANYNAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sCompany = actObject.ToString();
            }
            catch { sCompany = ""; }

            tblString = "TBL_CONTACT.DEPARTMENT";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sDepartment = actObject.ToString();
            }
            catch { sDepartment = ""; }

            // The BUSINESS_ columns fill the unprefixed address properties in the order of lines,
            // city, state, postal code and country. The HOME_ group further down repeats that
            // order for the Home properties.
            tblString = "TBL_CONTACT.BUSINESS_LINE1";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sAddress1 = actObject.ToString();
            }
            catch { sAddress1 = ""; }

            tblString = "TBL_CONTACT.BUSINESS_LINE2";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sAddress2 = actObject.ToString();
            }
            catch { sAddress2 = ""; }

            tblString = "TBL_CONTACT.BUSINESS_LINE3";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sAddress3 = actObject.ToString();
            }
            catch { sAddress3 = ""; }

            tblString = "TBL_CONTACT.BUSINESS_CITY";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sCity = actObject.ToString();
            }
            catch { sCity = ""; }

            tblString = "TBL_CONTACT.BUSINESS_STATE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sState = actObject.ToString();
            }
            catch { sState = ""; }

            // The postal code is stored as whatever ToString returns for the column value, with no
            // formatting applied here.
            tblString = "TBL_CONTACT.BUSINESS_POSTALCODE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sZip = actObject.ToString();
            }
            catch { sZip = ""; }

            tblString = "TBL_CONTACT.BUSINESS_COUNTRYNAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sCountry = actObject.ToString();
            }
            catch { sCountry = ""; }


            // The home address starts here. It uses the same five-part layout and the same
            // empty-on-failure rule as the business address above.
            tblString = "TBL_CONTACT.HOME_LINE1";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeAddress1 = actObject.ToString();
            }
            catch { sHomeAddress1 = ""; }

            tblString = "TBL_CONTACT.HOME_LINE2";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeAddress2 = actObject.ToString();
            }
            catch { sHomeAddress2 = ""; }

            tblString = "TBL_CONTACT.HOME_LINE3";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeAddress3 = actObject.ToString();
            }
            catch { sHomeAddress3 = ""; }

            tblString = "TBL_CONTACT.HOME_CITY";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeCity = actObject.ToString();
            }
            catch { sHomeCity = ""; }

            tblString = "TBL_CONTACT.HOME_STATE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeState = actObject.ToString();
            }
            catch { sHomeState = ""; }

            tblString = "TBL_CONTACT.HOME_POSTALCODE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeZip = actObject.ToString();
            }
            catch { sHomeZip = ""; }

            tblString = "TBL_CONTACT.HOME_COUNTRYNAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeCountry = actObject.ToString();
            }
            catch { sHomeCountry = ""; }


            // Each phone column is followed by its _SUFFIX column, which fills the matching Ext
            // property: BUSINESS_SUFFIX fills PhoneExt, MOBILE_SUFFIX fills MobileExt, and the
            // alternate, fax, home and pager pairs follow the same pattern.
            tblString = "TBL_CONTACT.BUSINESS_PHONE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sPhone = actObject.ToString();
            }
            catch { sPhone = ""; }

            tblString = "TBL_CONTACT.BUSINESS_SUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sPhoneExt = actObject.ToString();
            }
            catch { sPhoneExt = ""; }

            tblString = "TBL_CONTACT.MOBILE_PHONE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sMobilePhone = actObject.ToString();
            }
            catch { sMobilePhone = ""; }

            tblString = "TBL_CONTACT.MOBILE_SUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sMobileExt = actObject.ToString();
            }
            catch { sMobileExt = ""; }

            tblString = "TBL_CONTACT.ALTERNATE_PHONE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sAltPhone = actObject.ToString();
            }
            catch { sAltPhone = ""; }

            tblString = "TBL_CONTACT.ALTERNATE_SUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sAltPhoneExt = actObject.ToString();
            }
            catch { sAltPhoneExt = ""; }

            tblString = "TBL_CONTACT.FAX_PHONE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sFax = actObject.ToString();
            }
            catch { sFax = ""; }

            tblString = "TBL_CONTACT.FAX_SUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sFaxExt = actObject.ToString();
            }
            catch { sFaxExt = ""; }

            tblString = "TBL_CONTACT.HOME_PHONE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomePhone = actObject.ToString();
            }
            catch { sHomePhone = ""; }

            tblString = "TBL_CONTACT.HOME_SUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomePhoneExt = actObject.ToString();
            }
            catch { sHomePhoneExt = ""; }

            tblString = "TBL_CONTACT.PAGER_PHONE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sPager = actObject.ToString();
            }
            catch { sPager = ""; }

            tblString = "TBL_CONTACT.PAGER_SUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sPagerExt = actObject.ToString();
            }
            catch { sPagerExt = ""; }

            // CONTACTWEBADDRESS fills sURL. The two email columns that follow fill Email from
            // BUSINESS_EMAIL and PersonalEmail from PERSONAL_EMAIL.
            tblString = "TBL_CONTACT.CONTACTWEBADDRESS";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sURL = actObject.ToString();
            }
            catch { sURL = ""; }

            tblString = "TBL_CONTACT.BUSINESS_EMAIL";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sEmail = actObject.ToString();
            }
            catch { sEmail = ""; }

            tblString = "TBL_CONTACT.PERSONAL_EMAIL";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sPersonalEmail = actObject.ToString();
            }
            catch { sPersonalEmail = ""; }


            // USER1 to USER10 fill User1 to User10 in numeric order. Each has its own try, so a
            // failure in one user column does not affect the others.
            tblString = "TBL_CONTACT.USER1";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser1 = actObject.ToString();
            }
            catch { sUser1 = ""; }

            tblString = "TBL_CONTACT.USER2";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser2 = actObject.ToString();
            }
            catch { sUser2 = ""; }

            tblString = "TBL_CONTACT.USER3";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser3 = actObject.ToString();
            }
            catch { sUser3 = ""; }

            tblString = "TBL_CONTACT.USER4";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser4 = actObject.ToString();
            }
            catch { sUser4 = ""; }

            tblString = "TBL_CONTACT.USER5";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser5 = actObject.ToString();
            }
            catch { sUser5 = ""; }

            tblString = "TBL_CONTACT.USER6";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser6 = actObject.ToString();
            }
            catch { sUser6 = ""; }

            tblString = "TBL_CONTACT.USER7";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser7 = actObject.ToString();
            }
            catch { sUser7 = ""; }

            tblString = "TBL_CONTACT.USER8";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser8 = actObject.ToString();
            }
            catch { sUser8 = ""; }

            tblString = "TBL_CONTACT.USER9";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser9 = actObject.ToString();
            }
            catch { sUser9 = ""; }

            tblString = "TBL_CONTACT.USER10";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                // After this last block, every contact field property has been overwritten with
                // the column text or an empty string. NoteList keeps whatever it held before,
                // because no read touches it.
                sUser10 = actObject.ToString();
            }
            catch { sUser10 = ""; }

        }

        /// <summary>
        /// Same field loading as GetActData, but the contact is found by UniqueID instead of by
        /// list position. UniqueID must hold a Guid string. An empty or malformed value throws from
        /// the Guid constructor. The lookup goes to the database directly, so it also finds
        /// contacts added after the list was loaded.
        /// </summary>
        public void GetActDataByID()
        {
            // cInfo is a local list, separate from cList. This lookup neither reloads nor reorders
            // the snapshot that ContactIndex and ContactCount describe.
            ContactList cInfo;
            // The array has one element because GetContactsByID takes a set of IDs, and here only
            // the contact named by UniqueID is requested.
            System.Guid[] guids = new System.Guid[1];
            // The Guid constructor accepts forms such as 32 hex digits, with or without hyphens or
            // braces. An empty UniqueID, which GetActData leaves after a failed ID read, throws
            // FormatException here before the database is queried.
            guids[0] = new Guid(sUniqueID);
            // Null sort criteria with a single ID gives a list of zero or one contacts.
            cInfo = ACTFM.Contacts.GetContactsByID((Act.Shared.Collections.SortCriteria[])null, guids);

            // When no contact has this ID, the list is empty and this indexer throws. The
            // properties then keep the values they had before the call.
            Contact newActContact = cInfo[0];

            // From here on, the GetActData field blocks are repeated with the same column names
            // and the same catch-to-empty rule. A change to one method's column mapping needs the
            // same change in the other, or the two read paths will fill different properties.
            ContactFieldDescriptor cFD;
            Object actObject;

            string tblString;

            try
            {
                // UniqueID is rewritten from the loaded contact. For a matching contact this is
                // normally the same ID in the framework's own string form.
                sUniqueID = newActContact.ID.ToString();
            }
            catch
            {
                sUniqueID = "";
            }


            // FULLNAME fills Name here too, and the separate name parts are read from their own
            // columns, exactly as in GetActData.
            tblString = "TBL_CONTACT.FULLNAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sName = actObject.ToString();
            }
            catch { sName = ""; }

            tblString = "TBL_CONTACT.FIRSTNAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sFirstName = actObject.ToString();
            }
            catch { sFirstName = ""; }

            tblString = "TBL_CONTACT.MIDDLENAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sMiddleName = actObject.ToString();
            }
            catch { sMiddleName = ""; }

            tblString = "TBL_CONTACT.LASTNAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sLastName = actObject.ToString();
            }
            catch { sLastName = ""; }

            tblString = "TBL_CONTACT.JOBTITLE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sTitle = actObject.ToString();
            }
            catch { sTitle = ""; }

            tblString = "TBL_CONTACT.NAMEPREFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sNamePrefix = actObject.ToString();
            }
            catch { sNamePrefix = ""; }

            tblString = "TBL_CONTACT.NAMESUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sNameSuffix = actObject.ToString();
            }
            catch { sNameSuffix = ""; }

            tblString = "TBL_CONTACT.SALUTATION";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sSalutation = actObject.ToString();
            }
            catch { sSalutation = ""; }

            tblString = "TBL_CONTACT.COMPANYNAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sCompany = actObject.ToString();
            }
            catch { sCompany = ""; }

            tblString = "TBL_CONTACT.DEPARTMENT";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sDepartment = actObject.ToString();
            }
            catch { sDepartment = ""; }

            // The business address columns fill the unprefixed address properties, with
            // BUSINESS_POSTALCODE going to Zip and BUSINESS_COUNTRYNAME to Country.
            tblString = "TBL_CONTACT.BUSINESS_LINE1";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sAddress1 = actObject.ToString();
            }
            catch { sAddress1 = ""; }

            tblString = "TBL_CONTACT.BUSINESS_LINE2";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sAddress2 = actObject.ToString();
            }
            catch { sAddress2 = ""; }

            tblString = "TBL_CONTACT.BUSINESS_LINE3";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sAddress3 = actObject.ToString();
            }
            catch { sAddress3 = ""; }

            tblString = "TBL_CONTACT.BUSINESS_CITY";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sCity = actObject.ToString();
            }
            catch { sCity = ""; }

            tblString = "TBL_CONTACT.BUSINESS_STATE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sState = actObject.ToString();
            }
            catch { sState = ""; }

            tblString = "TBL_CONTACT.BUSINESS_POSTALCODE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sZip = actObject.ToString();
            }
            catch { sZip = ""; }

            tblString = "TBL_CONTACT.BUSINESS_COUNTRYNAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sCountry = actObject.ToString();
            }
            catch { sCountry = ""; }


            // The home address columns fill the Home properties in the same order as the business
            // block.
            tblString = "TBL_CONTACT.HOME_LINE1";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeAddress1 = actObject.ToString();
            }
            catch { sHomeAddress1 = ""; }

            tblString = "TBL_CONTACT.HOME_LINE2";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeAddress2 = actObject.ToString();
            }
            catch { sHomeAddress2 = ""; }

            tblString = "TBL_CONTACT.HOME_LINE3";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeAddress3 = actObject.ToString();
            }
            catch { sHomeAddress3 = ""; }

            tblString = "TBL_CONTACT.HOME_CITY";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeCity = actObject.ToString();
            }
            catch { sHomeCity = ""; }

            tblString = "TBL_CONTACT.HOME_STATE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeState = actObject.ToString();
            }
            catch { sHomeState = ""; }

            tblString = "TBL_CONTACT.HOME_POSTALCODE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeZip = actObject.ToString();
            }
            catch { sHomeZip = ""; }

            tblString = "TBL_CONTACT.HOME_COUNTRYNAME";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomeCountry = actObject.ToString();
            }
            catch { sHomeCountry = ""; }


            // The phone and _SUFFIX pairs fill each number and its Ext property, the same way
            // GetActData does.
            tblString = "TBL_CONTACT.BUSINESS_PHONE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sPhone = actObject.ToString();
            }
            catch { sPhone = ""; }

            tblString = "TBL_CONTACT.BUSINESS_SUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sPhoneExt = actObject.ToString();
            }
            catch { sPhoneExt = ""; }

            tblString = "TBL_CONTACT.MOBILE_PHONE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sMobilePhone = actObject.ToString();
            }
            catch { sMobilePhone = ""; }

            tblString = "TBL_CONTACT.MOBILE_SUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sMobileExt = actObject.ToString();
            }
            catch { sMobileExt = ""; }

            tblString = "TBL_CONTACT.ALTERNATE_PHONE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sAltPhone = actObject.ToString();
            }
            catch { sAltPhone = ""; }

            tblString = "TBL_CONTACT.ALTERNATE_SUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sAltPhoneExt = actObject.ToString();
            }
            catch { sAltPhoneExt = ""; }

            tblString = "TBL_CONTACT.FAX_PHONE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sFax = actObject.ToString();
            }
            catch { sFax = ""; }

            tblString = "TBL_CONTACT.FAX_SUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sFaxExt = actObject.ToString();
            }
            catch { sFaxExt = ""; }

            tblString = "TBL_CONTACT.HOME_PHONE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomePhone = actObject.ToString();
            }
            catch { sHomePhone = ""; }

            tblString = "TBL_CONTACT.HOME_SUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sHomePhoneExt = actObject.ToString();
            }
            catch { sHomePhoneExt = ""; }

            tblString = "TBL_CONTACT.PAGER_PHONE";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sPager = actObject.ToString();
            }
            catch { sPager = ""; }

            tblString = "TBL_CONTACT.PAGER_SUFFIX";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sPagerExt = actObject.ToString();
            }
            catch { sPagerExt = ""; }

            tblString = "TBL_CONTACT.CONTACTWEBADDRESS";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sURL = actObject.ToString();
            }
            catch { sURL = ""; }

            tblString = "TBL_CONTACT.BUSINESS_EMAIL";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sEmail = actObject.ToString();
            }
            catch { sEmail = ""; }

            tblString = "TBL_CONTACT.PERSONAL_EMAIL";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sPersonalEmail = actObject.ToString();
            }
            catch { sPersonalEmail = ""; }


            // The user columns fill User1 to User10, each guarded on its own.
            tblString = "TBL_CONTACT.USER1";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser1 = actObject.ToString();
            }
            catch { sUser1 = ""; }

            tblString = "TBL_CONTACT.USER2";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser2 = actObject.ToString();
            }
            catch { sUser2 = ""; }

            tblString = "TBL_CONTACT.USER3";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser3 = actObject.ToString();
            }
            catch { sUser3 = ""; }

            tblString = "TBL_CONTACT.USER4";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser4 = actObject.ToString();
            }
            catch { sUser4 = ""; }

            tblString = "TBL_CONTACT.USER5";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser5 = actObject.ToString();
            }
            catch { sUser5 = ""; }

            tblString = "TBL_CONTACT.USER6";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser6 = actObject.ToString();
            }
            catch { sUser6 = ""; }

            tblString = "TBL_CONTACT.USER7";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser7 = actObject.ToString();
            }
            catch { sUser7 = ""; }

            tblString = "TBL_CONTACT.USER8";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser8 = actObject.ToString();
            }
            catch { sUser8 = ""; }

            tblString = "TBL_CONTACT.USER9";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                sUser9 = actObject.ToString();
            }
            catch { sUser9 = ""; }

            tblString = "TBL_CONTACT.USER10";
            try
            {
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                actObject = cFD.GetValue(newActContact);
                // ContactIndex is not changed by this method. A later GetActData still reads the
                // list position set earlier, not the contact just loaded by ID.
                sUser10 = actObject.ToString();
            }
            catch { sUser10 = ""; }

        }


        /// <summary>
        /// Creates a new contact and writes every field value onto it, empty strings included.
        /// Unlike UpdateActData, an empty property here is written as an empty value rather than
        /// skipped. None of the calls are guarded, so the first descriptor or SetValue that throws
        /// aborts the method. In that case Update is never reached and nothing is saved. UniqueID
        /// is not set from the new contact, so the caller does not learn its ID from this method.
        /// </summary>
        public void AddContact()
        {
            // Every SetValue below writes into this object. Nothing here adds it to cList or
            // changes ContactCount.
            Contact newActContact = ACTFM.Contacts.CreateContact();

            ContactFieldDescriptor cFD;
            string tblString;

            tblString = "TBL_CONTACT.FULLNAME";
            // Each write uses the same lookup-then-access pair that the reads use, with SetValue
            // in place of GetValue. The property string is passed as it is, with no trimming and
            // no length check.
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sName);

            tblString = "TBL_CONTACT.FIRSTNAME";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            // Unlike UpdateActData, this method writes FIRSTNAME and the other name parts as well.
            // A new contact therefore gets both the full name and its parts exactly as the caller
            // set them.
            cFD.SetValue(newActContact, sFirstName);

            tblString = "TBL_CONTACT.MIDDLENAME";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sMiddleName);

            tblString = "TBL_CONTACT.LASTNAME";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sLastName);

            tblString = "TBL_CONTACT.JOBTITLE";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            // JOBTITLE receives Title. The property and column names differ here, and also for
            // Company, the address lines, Zip, Country, URL and Email.
            cFD.SetValue(newActContact, sTitle);

            tblString = "TBL_CONTACT.NAMEPREFIX";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sNamePrefix);

            tblString = "TBL_CONTACT.NAMESUFFIX";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sNameSuffix);

            tblString = "TBL_CONTACT.SALUTATION";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sSalutation);

            tblString = "TBL_CONTACT.COMPANYNAME";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sCompany);

            tblString = "TBL_CONTACT.DEPARTMENT";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sDepartment);

            tblString = "TBL_CONTACT.BUSINESS_LINE1";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            // The business address is written first, in the order of lines, city, state, postal
            // code and country. The home block then repeats that order with the Home properties.
            cFD.SetValue(newActContact, sAddress1);

            tblString = "TBL_CONTACT.BUSINESS_LINE2";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sAddress2);

            tblString = "TBL_CONTACT.BUSINESS_LINE3";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sAddress3);

            tblString = "TBL_CONTACT.BUSINESS_CITY";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sCity);

            tblString = "TBL_CONTACT.BUSINESS_STATE";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sState);

            tblString = "TBL_CONTACT.BUSINESS_POSTALCODE";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sZip);

            tblString = "TBL_CONTACT.BUSINESS_COUNTRYNAME";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sCountry);

            tblString = "TBL_CONTACT.HOME_LINE1";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sHomeAddress1);

            tblString = "TBL_CONTACT.HOME_LINE2";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sHomeAddress2);

            tblString = "TBL_CONTACT.HOME_LINE3";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sHomeAddress3);

            tblString = "TBL_CONTACT.HOME_CITY";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sHomeCity);

            tblString = "TBL_CONTACT.HOME_STATE";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sHomeState);

            tblString = "TBL_CONTACT.HOME_POSTALCODE";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sHomeZip);

            tblString = "TBL_CONTACT.HOME_COUNTRYNAME";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sHomeCountry);

            tblString = "TBL_CONTACT.BUSINESS_PHONE";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            // Each phone number is written with its Ext property into the matching _SUFFIX column,
            // one pair after another.
            cFD.SetValue(newActContact, sPhone);

            tblString = "TBL_CONTACT.BUSINESS_SUFFIX";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sPhoneExt);

            tblString = "TBL_CONTACT.MOBILE_PHONE";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sMobilePhone);

            tblString = "TBL_CONTACT.MOBILE_SUFFIX";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sMobileExt);

            tblString = "TBL_CONTACT.ALTERNATE_PHONE";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sAltPhone);

            tblString = "TBL_CONTACT.ALTERNATE_SUFFIX";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sAltPhoneExt);

            tblString = "TBL_CONTACT.FAX_PHONE";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sFax);

            tblString = "TBL_CONTACT.FAX_SUFFIX";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sFaxExt);

            tblString = "TBL_CONTACT.HOME_PHONE";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sHomePhone);

            tblString = "TBL_CONTACT.HOME_SUFFIX";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sHomePhoneExt);

            tblString = "TBL_CONTACT.PAGER_PHONE";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sPager);

            tblString = "TBL_CONTACT.PAGER_SUFFIX";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sPagerExt);

            tblString = "TBL_CONTACT.CONTACTWEBADDRESS";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            // URL goes to CONTACTWEBADDRESS, and the two email lines that follow write
            // BUSINESS_EMAIL and PERSONAL_EMAIL.
            cFD.SetValue(newActContact, sURL);

            tblString = "TBL_CONTACT.BUSINESS_EMAIL";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sEmail);

            tblString = "TBL_CONTACT.PERSONAL_EMAIL";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sPersonalEmail);

            tblString = "TBL_CONTACT.USER1";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            // User1 to User10 go to USER1 to USER10. An empty User value is written as empty,
            // which is where this method differs from UpdateActData.
            cFD.SetValue(newActContact, sUser1);

            tblString = "TBL_CONTACT.USER2";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sUser2);

            tblString = "TBL_CONTACT.USER3";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sUser3);

            tblString = "TBL_CONTACT.USER4";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sUser4);

            tblString = "TBL_CONTACT.USER5";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sUser5);

            tblString = "TBL_CONTACT.USER6";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sUser6);

            tblString = "TBL_CONTACT.USER7";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sUser7);

            tblString = "TBL_CONTACT.USER8";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sUser8);

            tblString = "TBL_CONTACT.USER9";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            cFD.SetValue(newActContact, sUser9);

            tblString = "TBL_CONTACT.USER10";
            cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
            // USER10 is the last string column written. The private flag is set next, and then the
            // contact is saved.
            cFD.SetValue(newActContact, sUser10);

            // The private flag is set explicitly to false before saving, so every contact this
            // method adds is a public record.
            tblString = "TBL_CONTACT.ISPRIVATE";
            // This goes through the Fields indexer with the same table-qualified name and true
            // flag used for the descriptor lookups. The value is a bool, not a string.
            newActContact.Fields[tblString, true] = false;
            // Saving happens once, after all fields and the private flag are set.
            newActContact.Update();
        }

        /// <summary>
        /// Writes the field values onto a contact and saves it. When UniqueID is non-empty it is
        /// parsed as a Guid and that contact is looked up. If no contact has that ID, a new contact
        /// is created instead. An empty UniqueID also creates a new one. Fields whose value is
        /// empty are skipped, so an update never clears a stored value. To blank a field through
        /// this method, the caller has no way to express it with an empty string.
        /// </summary>
        public void UpdateActData()
        {
            // Check for sUniqueID
            // if sUniqueID = "" add if not update
            ContactList cInfo;
            // newActContact is assigned on every branch below, either to the contact returned by
            // the ID lookup or to a newly created one, before any field is written.
            Contact newActContact;
            ContactFieldDescriptor cFD;
            string tblString;

            // There is one ID slot, filled only when UniqueID is non-empty, so GetContactsByID
            // receives exactly that one Guid.
            System.Guid[] guids = new System.Guid[1];
            // An ID string that is not in Guid format makes the Guid constructor throw here,
            // before any field is touched. Nothing is saved in that case.
            if (sUniqueID.Length > 0)
            {
                // Example: an empty UniqueID skips this whole block. A UniqueID holding the text
                // that GetActData produced is parsed here and used for the lookup. Text that is
                // not in Guid form throws FormatException.
                guids[0] = new Guid(sUniqueID);
                // This is a fresh query, not a search of cList. A contact added since logon can
                // still be found and updated through its ID.
                cInfo = ACTFM.Contacts.GetContactsByID((Act.Shared.Collections.SortCriteria[])null, guids);
                // A missing ID does not raise an error. It silently turns the call into an insert,
                // and the new contact gets a fresh ID that is written back to UniqueID at the end.
                if (cInfo.Count == 0)
                {
                    newActContact = ACTFM.Contacts.CreateContact();
                }
                else
                {
                    // The first entry of the result is the contact that gets updated. With one
                    // requested ID, that entry is the matching contact.
                    newActContact = cInfo[0];
                }
            }
            else
            {
                // An empty UniqueID always leads here. The new contact goes through the same
                // skip-empty writes as an update, so any column left empty keeps whatever
                // CreateContact gave it.
                newActContact = ACTFM.Contacts.CreateContact();
            }


            // Only FullName is written among the name parts. FirstName, MiddleName, LastName,
            // NamePrefix and NameSuffix are not written by this method, whatever their values.
            if (sName.Length > 0) 
            {
                // Example: with Name "" and Title "Manager" on an existing contact, FULLNAME stays
                // as stored and JOBTITLE becomes Manager. AddContact with the same input would
                // write an empty FULLNAME.
                tblString = "TBL_CONTACT.FULLNAME";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sName);
            }

            // Each guard reads Length, so a null property throws a NullReferenceException here.
            // Because that happens before Update, nothing from this call is saved, including
            // fields already set above.
            if (sTitle.Length > 0) 
            {
                tblString = "TBL_CONTACT.JOBTITLE";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sTitle);
            }

            if (sSalutation.Length > 0) 
            {
                tblString = "TBL_CONTACT.SALUTATION";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sSalutation);
            }

            if (sCompany.Length > 0) 
            {
                tblString = "TBL_CONTACT.COMPANYNAME";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sCompany);
            }

            if (sDepartment.Length > 0) 
            {
                tblString = "TBL_CONTACT.DEPARTMENT";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sDepartment);
            }

            // The business address lines are written only when non-empty. An address line cleared
            // on the client therefore keeps its stored value.
            if (sAddress1.Length > 0) 
            {
                tblString = "TBL_CONTACT.BUSINESS_LINE1";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sAddress1);
            }

            if (sAddress2.Length > 0) 
            {
                tblString = "TBL_CONTACT.BUSINESS_LINE2";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sAddress2);
            }

            if (sAddress3.Length > 0) 
            {
                tblString = "TBL_CONTACT.BUSINESS_LINE3";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sAddress3);
            }

            if (sCity.Length > 0) 
            {
                tblString = "TBL_CONTACT.BUSINESS_CITY";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sCity);
            }

            if (sState.Length > 0) 
            {
                tblString = "TBL_CONTACT.BUSINESS_STATE";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sState);
            }

            // Zip goes to BUSINESS_POSTALCODE only when it has text. An empty Zip leaves the
            // stored postal code as it was.
            if (sZip.Length > 0) 
            {
                tblString = "TBL_CONTACT.BUSINESS_POSTALCODE";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sZip);
            }

            if (sCountry.Length > 0) 
            {
                tblString = "TBL_CONTACT.BUSINESS_COUNTRYNAME";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sCountry);
            }

            if (sHomeAddress1.Length > 0) 
            {
                tblString = "TBL_CONTACT.HOME_LINE1";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sHomeAddress1);
            }

            if (sHomeAddress2.Length > 0) 
            {
                tblString = "TBL_CONTACT.HOME_LINE2";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sHomeAddress2);
            }

            if (sHomeAddress3.Length > 0) 
            {
                tblString = "TBL_CONTACT.HOME_LINE3";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sHomeAddress3);
            }

            if (sHomeCity.Length > 0) 
            {
                tblString = "TBL_CONTACT.HOME_CITY";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sHomeCity);
            }

            if (sHomeState.Length > 0) 
            {
                tblString = "TBL_CONTACT.HOME_STATE";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sHomeState);
            }

            if (sHomeZip.Length > 0) 
            {
                tblString = "TBL_CONTACT.HOME_POSTALCODE";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sHomeZip);
            }

            if (sHomeCountry.Length > 0) 
            {
                tblString = "TBL_CONTACT.HOME_COUNTRYNAME";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sHomeCountry);
            }

            // Phone numbers and their Ext values are guarded separately. A caller can change a
            // number without touching its stored extension by leaving the Ext property empty.
            if (sPhone.Length > 0) 
            {
                tblString = "TBL_CONTACT.BUSINESS_PHONE";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sPhone);
            }

            if (sPhoneExt.Length > 0) 
            {
                tblString = "TBL_CONTACT.BUSINESS_SUFFIX";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sPhoneExt);
            }

            if (sMobilePhone.Length > 0) 
            {
                tblString = "TBL_CONTACT.MOBILE_PHONE";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sMobilePhone);
            }

            if (sMobileExt.Length > 0) 
            {
                tblString = "TBL_CONTACT.MOBILE_SUFFIX";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sMobileExt);
            }

            if (sAltPhone.Length > 0) 
            {
                tblString = "TBL_CONTACT.ALTERNATE_PHONE";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sAltPhone);
            }

            if (sAltPhoneExt.Length > 0) 
            {
                tblString = "TBL_CONTACT.ALTERNATE_SUFFIX";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sAltPhoneExt);
            }

            if (sFax.Length > 0) 
            {
                tblString = "TBL_CONTACT.FAX_PHONE";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sFax);
            }

            if (sFaxExt.Length > 0) 
            {
                tblString = "TBL_CONTACT.FAX_SUFFIX";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sFaxExt);
            }

            if (sHomePhone.Length > 0) 
            {
                tblString = "TBL_CONTACT.HOME_PHONE";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sHomePhone);
            }

            if (sHomePhoneExt.Length > 0) 
            {
                tblString = "TBL_CONTACT.HOME_SUFFIX";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sHomePhoneExt);
            }

            if (sPager.Length > 0) 
            {
                tblString = "TBL_CONTACT.PAGER_PHONE";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sPager);
            }

            if (sPagerExt.Length > 0) 
            {
                tblString = "TBL_CONTACT.PAGER_SUFFIX";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sPagerExt);
            }

            // URL, Email and PersonalEmail follow the same skip-empty rule as every other field in
            // this method.
            if (sURL.Length > 0) 
            {
                tblString = "TBL_CONTACT.CONTACTWEBADDRESS";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sURL);
            }

            if (sEmail.Length > 0) 
            {
                tblString = "TBL_CONTACT.BUSINESS_EMAIL";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sEmail);
            }

            if (sPersonalEmail.Length > 0) 
            {
                tblString = "TBL_CONTACT.PERSONAL_EMAIL";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sPersonalEmail);
            }

            // User1 to User10 are written only when non-empty, one guard per column, in numeric
            // order.
            if (sUser1.Length > 0) 
            {
                tblString = "TBL_CONTACT.USER1";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sUser1);
            }

            if (sUser2.Length > 0) 
            {
                tblString = "TBL_CONTACT.USER2";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sUser2);
            }

            if (sUser3.Length > 0) 
            {
                tblString = "TBL_CONTACT.USER3";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sUser3);
            }

            if (sUser4.Length > 0) 
            {
                tblString = "TBL_CONTACT.USER4";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sUser4);
            }

            if (sUser5.Length > 0) 
            {
                tblString = "TBL_CONTACT.USER5";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sUser5);
            }

            if (sUser6.Length > 0) 
            {
                tblString = "TBL_CONTACT.USER6";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sUser6);
            }

            if (sUser7.Length > 0) 
            {
                tblString = "TBL_CONTACT.USER7";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sUser7);
            }

            if (sUser8.Length > 0) 
            {
                tblString = "TBL_CONTACT.USER8";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sUser8);
            }

            if (sUser9.Length > 0) 
            {
                tblString = "TBL_CONTACT.USER9";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                cFD.SetValue(newActContact, sUser9);
            }

            if (sUser10.Length > 0) 
            {
                tblString = "TBL_CONTACT.USER10";
                cFD = ACTFM.Contacts.GetContactFieldDescriptor(tblString, true);
                // The columns written here are AddContact's columns without the five name parts
                // and without the private flag. Update below saves whatever subset passed the
                // length checks.
                cFD.SetValue(newActContact, sUser10);
            }

            // Update persists the contact. It must come after every SetValue, or the values set
            // above are not stored.
            newActContact.Update();
            // UniqueID is overwritten with the saved contact's ID. A caller that passed an ID gets
            // the same ID back on update, or the new contact's ID when an insert happened. Either
            // way, a later UpdateActData call with the same object updates this contact rather
            // than adding another.
            sUniqueID = newActContact.ID.ToString();
        }
    }
}
