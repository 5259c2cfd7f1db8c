/*
 * Keeps one Salesforce SOAP session and one contact plus its companion note in memory, and exposes
 * them to COM clients through SalesForceInterface. Callers must go in order: Login, then
 * InitContactItem, then AddValue or QueryContact followed by GetValue, then SyncWithSalesforce,
 * and finally Logout. The contact and note fields are shared by every method, so each sync sends
 * whatever the earlier AddValue or QueryContact calls left there. SyncWithSalesforce picks
 * CreateContactItem or UpdateContactItem by whether the held contact's ID still matches a server
 * record, and both paths also write a note with a fixed title under that contact. Most network
 * methods turn SOAP faults and other exceptions into a returned string starting with "Error:"
 * instead of throwing.
 */
using System;
using System.Text;
using System.Xml.Serialization;  
using SalesForce.sforce;
using System.IO;
using System.Runtime.InteropServices;
using System.Web.Services.Protocols;

namespace SalesForce
{
    /// <summary>
    /// ClassInterfaceType.None means COM generates no class interface, so clients see only the
    /// members of SalesForceInterface. The explicit Guid fixes the class ID that clients create the
    /// object by.
    /// </summary>
    [Guid("1800740E-BE07-4b17-8DD4-2D8F33E6D920"), ClassInterface(ClassInterfaceType.None)]
    public class CSalesForce : SalesForceInterface
    {
        /// <summary>
        /// Field keys that callers pass to AddValue and GetValue. Key 0 sets the contact ID in
        /// AddValue, but GetValue has no case for it, so reading key 0 returns an empty string.
        /// </summary>
        private const int Contact_ID = 0;
        /// <summary>
        /// Each of the following keys selects one Contact field, or the note body for NOTE.
        /// AddValue ignores a key that matches none of them, and GetValue returns an empty string
        /// for it.
        /// </summary>
        private const int NAME = 4030;
        private const int FIRSTNAME = 4034;
        private const int LASTNAME = 4036;
        private const int DEPARTMENT = 4040;
        private const int JOB_TITLE = 4041;
        private const int OTHERPHONE = 4048;
        private const int PHONE = 4049;
        private const int HOMEPHONE = 4051;
        private const int MOBILEPHONE = 4052;
        private const int FAX = 4057;
        private const int EMAIL = 4062;
        private const int NOTE = 4070;
        private const int MAILINGSTREET = 4091;
        private const int MAILINGCITY = 4092;
        private const int MAILINGSTATE = 4093;
        private const int MAILINGPOSTALCODE = 4094;
        private const int MAILINGCOUNTRY = 4095;
        private const int OTHERSTREET = 4096;
        private const int OTHERCITY = 4097;
        private const int OTHERSTATE = 4098;
        private const int OTHERPOSTALCODE = 4099;
        private const int OTHERCOUNTRY = 4100;
        private const int BIRTHDATE = 4104;

        /// <summary>
        /// Login creates this binding. Every other network method uses it, so Login has to run
        /// first in each session.
        /// </summary>
        private SforceService binding;
        /// <summary>
        /// The contact being built or loaded. AddValue fills it, QueryContact replaces it with a
        /// server record, GetValue reads it, and the create, update and sync methods send it to the
        /// server.
        /// </summary>
        private Contact contact = null;
        /// <summary>
        /// The note that goes with the contact. Its Body comes from AddValue with the NOTE key.
        /// QueryContact replaces it when a matching note exists, and the create and update paths
        /// set its Title, ParentId or Id before saving it.
        /// </summary>
        private Note note = null;
        public CSalesForce()
        {
        }

        /// <summary>
        /// Escapes a value before it is placed inside a single-quoted SOQL string literal. A null
        /// value stays null, and string concatenation then produces an empty literal, ''.
        /// </summary>
        private static string EscapeSoql(string value)
        {
            if (value == null)
            {
                return null;
            }
            // Backslashes are doubled before quotes are escaped, because the reverse order would
            // double the backslash that was just added for a quote and end the literal early.
            // Example: a\b'c becomes a\\b\'c.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Appends text to the file at FilePath and creates the file if it does not exist. No
        /// separator or newline is written, so consecutive calls run together in the file.
        /// </summary>
        public void WriteID(string FilePath, string text)
        {
            FileStream fileStream = new FileStream(FilePath, FileMode.Append);
            // Encoding.Default is the system's current ANSI code page, so the file's byte content
            // depends on the machine the code runs on.
            StreamWriter streamWrite = new StreamWriter(fileStream, System.Text.Encoding.Default);
            streamWrite.Write(text);
            // Closing the writer flushes its buffer into the stream. Without this close, the
            // appended text could be lost.
            streamWrite.Close();
            fileStream.Close();

        }

        public void Write(string text)
        {
        }

        /// <summary>
        /// Returns a path in the temp folder that does not yet exist. The incoming FilePath is
        /// overwritten at once, so the result depends only on the temp folder.
        /// </summary>
        public string GetTempFilePath(string FilePath)
        {
            string strPhysicalDirectory = Path.GetTempPath();
            // Path.GetTempFileName creates an empty file and returns its path. That file exists,
            // so the loop below always runs at least once.
            FilePath = Path.GetTempFileName();
            string strFileNameExceptExtName = Path.GetFileNameWithoutExtension(FilePath);
            string strExt = Path.GetExtension(FilePath);

            int nIndex = 0;
            while (File.Exists(FilePath))
            {
                // Adds a counter before the extension until a free name is found. Example:
                // tmpA1.tmp exists, so the first try is tmpA1(1).tmp, then tmpA1(2).tmp.
                // Path.GetTempPath ends with a directory separator, so plain concatenation gives a
                // valid path.
                FilePath = strPhysicalDirectory + strFileNameExceptExtName + String.Format("({0})", ++nIndex) + strExt;
            }

            return FilePath;
        }

        public bool InitContactItem()
        {
            // Both objects are replaced, so any fields loaded for a previous contact are cleared.
            // This must run before AddValue, GetValue or any sync call, since those dereference
            // contact and note.
            contact = new Contact();

            note = new Note();
            // The new operator never yields null, so this branch is taken and the method returns
            // true.
            if ((contact != null) && (note != null))
            {
                Write("\r\nInit contact succeed!");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts a new session with a fresh binding. Returns an empty string on success; on
        /// failure it returns the SOAP fault code name, the exception message, or
        /// "EXPIRTED_PASSWORD". These failure strings have no "Error:" prefix, unlike the other
        /// methods.
        /// </summary>
        public string Login(string username, string password)
        {
            binding = new SforceService();
            // Timeout is in milliseconds, so each request may wait up to 60 seconds.
            binding.Timeout = 60 * 1000;

            LoginResult lr;
            try
            {
                //The callout to the login call
                Write("\r\nLoging...");
                lr = binding.login(username, password);
            }
            catch (SoapException e)
            {
                Write("\r\nLoginSoapException: " + e.Code.Name);
                Write("\r\nLoginSoapException: " + e.Message);
                // The binding has already been replaced, so after a failed login every later call
                // goes through an unauthenticated binding.
                return e.Code.Name;
            }
            catch (Exception e)
            {
                Write("\r\nLoginSystemException: " + e.Message);
                return e.Message;
            }

            //checkig if the password has expired
            if (lr.passwordExpired)
            {
                Write("\r\nLoginResult:password has expirted!");
                // The method returns before the server URL and session header are set, so an
                // expired-password session cannot be used for queries.
                return "EXPIRTED_PASSWORD";
            }

            Write("\r\nLogin succeeded!");

            // Later requests go to the server endpoint named in the login result instead of the
            // login endpoint.
            binding.Url = lr.serverUrl;
            Write("\r\n" + lr.serverUrl);

            //setting up the session id
            binding.SessionHeaderValue = new SessionHeader();
            // The session header is sent with every later request on this binding. This is what
            // authenticates them.
            binding.SessionHeaderValue.sessionId = lr.sessionId;
            Write("\r\n" + lr.sessionId);

            // An empty string signals success to the caller.
            return "";
        }

        /// <summary>
        /// Pages through all Contact IDs and appends each one to FilePath through WriteID. Returns
        /// an empty string when it finishes or when there are no contacts. On a failure it returns
        /// "Error:" plus the cause, and any IDs already written stay in the file.
        /// </summary>
        public string QueryAllContactId(string FilePath)
        {
            Write("\r\n" + FilePath);
            QueryResult qr = null;
            // These query options stay on the binding and affect every later query and queryMore
            // call, not only this one.
            binding.QueryOptionsValue = new QueryOptions();
            binding.QueryOptionsValue.batchSize = 250;
            // The Specified flag is needed for the XML serializer to send batchSize at all;
            // without it the requested size of 250 would be left out.
            binding.QueryOptionsValue.batchSizeSpecified = true;

            try
            {
                //The static query to execute
                qr = binding.query("select Id from Contact");
                bool done = false;

                // size is the total match count. When it is zero, the paging loop is skipped and
                // nothing is written.
                if (qr.size > 0)
                {
                    while (!done)
                    {
                        for (int i = 0; i < qr.records.Length; i++)
                        {
                            // cast the SObject to a strongly-typed Contact
                            Contact con = (Contact)qr.records[i];
                            if (con.Id != null)
                            {
                                // Records with a null Id are skipped.
                                WriteID(FilePath, con.Id);
                            }
                        }
                        if (qr.done)
                        {
                            done = true;
                        }
                        else
                        {
                            // Fetches the next batch with the locator from the previous result.
                            // Example: 600 contacts in batches of 250 arrive as 250, 250 and 100,
                            // which takes two queryMore calls before done is true.
                            qr = binding.queryMore(qr.queryLocator);
                        }
                    }
                }
            }
            catch (SoapException e)
            {
                Write("\r\nQueryAllContactId: " + e.Code.Name);
                return "Error:" + e.Code.Name;
            }
            catch (Exception e)
            {
                Write("\r\n" + e.Message);
                return "Error:" + e.Message;
            }

            return "";
        }

        /// <summary>
        /// Loads the contact with this ID into the contact field and makes sure it has a note with
        /// the fixed title. An existing note replaces the note field; otherwise the current note is
        /// created under the contact. Returns an empty string on success and "Error:" plus a reason
        /// otherwise. Requires InitContactItem first, because the create path writes to note.
        /// </summary>
        public string QueryContact(string ContactId)
        {
            
            QueryResult qr = null;
            binding.QueryOptionsValue = new QueryOptions();
            binding.QueryOptionsValue.batchSize =  250;
            binding.QueryOptionsValue.batchSizeSpecified = true;

            try
            {
                //The static query to execute
                qr = binding.query("select Name, FirstName, LastName, Department, Title, Phone, HomePhone, MobilePhone, OtherPhone, Fax, Email, " +
                    "MailingStreet, MailingCity, MailingState, MailingPostalCode, MailingCountry, OtherStreet, OtherCity, OtherState, OtherPostalCode, OtherCountry, " +
                    "Birthdate from Contact WHERE Id='" + EscapeSoql(ContactId) + "'");

                if (qr.size > 0)
                {
                    // Every path through the loop body returns, so only the first record is used.
                    for (int i = 0; i < qr.records.Length; i++)
                    {
                        // cast the SObject to a strongly-typed Contact
                        contact = (Contact)qr.records[i];
                        bool bExistedNote = false;
                        // found exist note  
                        try
                        {
                            // Finds notes under this contact that have the fixed title, so
                            // GetValue(NOTE) can return the stored body.
                            QueryResult queryResult = binding.query("SELECT Body, ParentId, Id, OwnerId FROM Note WHERE Title='From BizCard' and ParentId = '" + EscapeSoql(ContactId) + "'");
                            if (queryResult.size > 0)
                            {
                                for (int j = 0; j < queryResult.records.Length; j++)
                                {
                                    // The first matching note wins. The method returns at once,
                                    // with both contact and note loaded.
                                    note = (Note)queryResult.records[j];
                                    bExistedNote = true;
                                    return "";
                                }
                            }
                        }
                        catch (SoapException e)
                        {
                            Write("\r\n" + e.Code.Name);
                            return "Error:" + e.Code.Name;
                        }
                        catch (Exception e)
                        {
                            Write("\r\n" + e.Message);
                            return "Error:" + e.Message;
                        }

                        // if non-exist, create new note item
                        if (!bExistedNote)
                        {
                            // This is reached only when no matching note exists. The held note,
                            // including any Body set through AddValue, is attached to this contact
                            // and created on the server.
                            note.ParentId = ContactId;
                            note.Title = "From BizCard";
                            
                            try
                            {
                                SaveResult[] sr = binding.create(new sObject[] { note });
                                for (int j = 0; j < sr.Length; j++)
                                {
                                    if (sr[j].success)
                                    {
                                        Write("\r\nNote create success!");
                                    }
                                    else
                                    {
                                        // A rejected note create is only logged. The method still
                                        // returns an empty string.
                                        Write("\r\nNote create error: " + sr[j].errors[0].message);
                                    }
                                }
                            }
                            catch (SoapException e)
                            {
                                Write("\r\nUpdate Contact-->create note error:" + e.Code.Name);
                                return "Error:" + e.Code.Name;
                            }
                            catch (Exception e)
                            {
                                Write("\r\nUpdate Contact-->create note error::" + e.Message);
                                return "Error:" + e.Message;
                            }
                        }

                        return "";
                    }
                }
                else
                {
                    // When no contact has this ID, the contact and note fields are left as they
                    // were.
                    Write("\r\nNo records found.");
                    return "Error:NO_RECORD";
                }

            }
            catch (SoapException e)
            {
                Write("\r\n" + e.Code.Name);
                return "Error:" + e.Code.Name;
            }
            catch (Exception e)
            {
                Write("\r\n" + e.Message);
                return "Error:" + e.Message;
            }

            return "";
        } 

        /// <summary>
        /// Sends the held contact as a new record. If that succeeds, it creates the held note under
        /// the new record's ID and returns that ID. If the server rejects the contact, it returns
        /// "Error:" plus the first error's status code.
        /// </summary>
        public string CreateContactItem()
        {
            sObject[] contactArray = new sObject[1];
            // The contact is sent as is, so every field set through AddValue goes into the new
            // record.
            contactArray[0] = contact;
            
            try
            {
                SaveResult[] sr = binding.create(contactArray);

                for (int nIndex = 0; nIndex < sr.Length; nIndex++)
                {
                    if (sr[nIndex].success)
                    {
                        // Only one object is sent, so index 0 is the only result that can occur.
                        if (nIndex == 0)
                        {
                            Write("\r\ncreate succeed! ID: " + sr[nIndex].id);
                            // create Note item
                            try
                            {
                                note.Title = "From BizCard";
                                note.ParentId = sr[nIndex].id;
                                // The SaveResult of the note create is not checked. Only an
                                // exception makes this method report an error, and by then the
                                // contact already exists on the server.
                                binding.create(new sObject[] { note });
                            }
                            catch (SoapException e)
                            {
                                Write("\r\nCreateNote: " + e.Code.Name);
                                return "Error:" + e.Code.Name;
                            }
                            catch (Exception e)
                            {
                                Write("\r\nCreateNote: " + e.Message);
                                return "Error:" + e.Message;
                            }

                            // The ID returned to the caller is the server's new ID. The contact
                            // field's own Id is not changed here.
                            return sr[nIndex].id;
                        }
                    }
                    else
                    {
                        Write("\r\nContact" + nIndex + "create error!");
                        Write("\r\nCreateContactItem : " + sr[nIndex].errors[0].statusCode);
                        return "Error:" + sr[nIndex].errors[0].statusCode;
                    }
                }
            }
            catch (SoapException e)
            {
                Write("\r\nCreateContactItem : " + e.Code.Name);
                return "Error:" + e.Code.Name;
            }
            catch (Exception e)
            {
                Write("\r\nCreateContactItem :" + e.Message);
                return "Error:" + e.Message;
            }

            // Reached only if the server returns an empty result array.
            return "Error:TIME_OUT";
        }

        /// <summary>
        /// Scans every Contact ID page by page for an exact match with ID. On a match it updates
        /// the held contact under that ID and then updates or creates its fixed-title note. Returns
        /// the ID on success and "Error:" plus a reason otherwise. If no page holds the ID, the
        /// loop ends and "Error:TIME_OUT" is returned.
        /// </summary>
        public string UpdateContactItem(string ID)
        {
            QueryResult qr = null;
            binding.QueryOptionsValue = new QueryOptions();
            binding.QueryOptionsValue.batchSize =  250;
            binding.QueryOptionsValue.batchSizeSpecified = true;

            try
            {
                Write("\r\nUpdate Querying...");
                //The static query to execute
                qr = binding.query("select Id from Contact");
                bool done = false;
                Write("\r\nUpdate Query End...");
                // An empty Contact table returns NO_RECORD without sending any update.
                if (qr.size > 0)
                {
                    while (!done)
                    {
                        for (int i = 0; i < qr.records.Length; i++)
                        {
                            // cast the SObject to a strongly-typed Contact
                            Contact con = (Contact)qr.records[i];
                            // find contact
                            if (con.Id == ID)
                            {
                                // The match uses C# string equality, which is ordinal and
                                // case-sensitive, so the ID must be written exactly as the server
                                // returns it.
                                Write("\r\nMatch ID with salesforce");
                                sObject[] cons;
                                cons = new sObject[1];
                                cons[0] = contact;
                                // cons[0] is the same object as contact, so this also sets
                                // contact.Id to the matched ID, which later calls keep using.
                                cons[0].Id = con.Id;
                                
                                try
                                {
                                    // The update sends every non-null field of the held contact,
                                    // so values loaded by QueryContact or set by AddValue
                                    // overwrite the server copy.
                                    SaveResult[] sr = binding.update(cons);
                                    Write("\r\nUpdata, get save results.");
                                    for (int j = 0; j < sr.Length; j++)
                                    {
                                        if (sr[j].success)
                                        {
                                            // The title is set again because the same note object
                                            // may go to create below, and it has to be found by
                                            // the fixed-title query next time.
                                            note.Title = "From BizCard";
                                            QueryResult queryResult = binding.query("SELECT Note.Body, Note.ParentId, Note.Id, Note.OwnerId FROM Note WHERE Note.Title='From BizCard' and Note.ParentId = '" +
                                                sr[j].id + "'");

                                            if (queryResult.size > 0)
                                            {
                                                for (int k = 0; k < queryResult.records.Length; k++)
                                                {
                                                    // If several notes match, the same Title and Body
                                                    // are saved to each of them in turn, and note.Id
                                                    // ends up holding the last one.
                                                    note.Id = queryResult.records[k].Id;
                                                    try
                                                    {
                                                        SaveResult[] noteSaveResult = binding.update(new sObject[] { note });
                                                        for (int l = 0; l < noteSaveResult.Length; l++)
                                                        {
                                                            if (noteSaveResult[l].success)
                                                            {
                                                                Write("\r\nNote update success!");
                                                            }
                                                            else
                                                            {
                                                                Write("\r\nNote update error: " + noteSaveResult[l].errors[0].message);
                                                            }
                                                        }
                                                    }
                                                    catch (SoapException e)
                                                    {
                                                        Write("\r\nUpdate Contact-->update note error:" + e.Code.Name);
                                                        return "Error:" + e.Code.Name;
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        Write("\r\nUpdate Contact-->update note error:" + e.Message);
                                                        return "Error:" + e.Message;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // No fixed-title note exists yet, so the held note
                                                // is created under the updated contact.
                                                note.ParentId = sr[j].id;
                                                try
                                                {
                                                    SaveResult[] noteSaveResult = binding.create(new sObject[] { note });
                                                    for (int l = 0; l < noteSaveResult.Length; l++)
                                                    {
                                                        if (noteSaveResult[l].success)
                                                        {
                                                            Write("\r\nNote create success!");
                                                        }
                                                        else
                                                        {
                                                            Write("\r\nNote create error: " + noteSaveResult[l].errors[0].message);
                                                        }
                                                    }
                                                }
                                                catch (SoapException e)
                                                {
                                                    Write("\r\nUpdate Contact-->create note error:" + e.Code.Name);
                                                    return "Error:" + e.Code.Name;
                                                }
                                                catch (Exception e)
                                                {
                                                    Write("\r\nUpdate Contact-->create note error::" + e.Message);
                                                    return "Error:" + e.Message;
                                                }
                                            }
                                            
                                            Write("\r\nContact" + j + " sObject ID : " + sr[j].id);
                                            // Returns after the first successful save result. Note
                                            // save failures are only logged, so they do not change
                                            // this result.
                                            return sr[j].id;
                                        }
                                        else
                                        {
                                            Write("\r\nContactupdate error!");
                                            Write("\r\nThe error report is : " + sr[j].errors[0].statusCode);
                                            // A rejected contact update returns the first error's
                                            // status code, and the note is left unchanged.
                                            return "Error:" + sr[j].errors[0].statusCode;
                                        }
                                    }
                                }
                                catch (SoapException e)
                                {
                                    Write("\r\nUpdateContactItem:" + e.Code.Name);
                                    return "Error:" + e.Code.Name;
                                }
                                catch (Exception e)
                                {
                                    Write("\r\nInvalid object exception encountered :" + e.Message);
                                    return "Error:" + e.Message;
                                }

                            }
                        }
                        if (qr.done)
                        {
                            done = true;
                        }
                        else
                        {
                            // Only reached while no match has been found, so the scan continues
                            // into the next batch.
                            qr = binding.queryMore(qr.queryLocator);
                        }
                    }
                }
                else
                {
                    Write("\r\nNo records!");
                    return "Error:NO_RECORD";
                }
            }
            catch (SoapException e)
            {
                Write("\r\nUpdateContactItem" + e.Code.Name);
                return "Error:" + e.Code.Name;
            }
            catch (Exception e)
            {
                Write("\r\nFailed to execute query succesfully,error message was:{0} " + e.Message);
                return "Error:" + e.Message;
            }

            // Reached when no contact in any batch has this ID.
            return "Error:TIME_OUT";
        }

        /// <summary>
        /// Decides between creating and updating the held contact. With no ID it creates. With an
        /// ID that the server still holds, it calls UpdateContactItem, which looks the ID up again
        /// by scanning all contacts. With an ID the server does not hold, it clears the ID and
        /// creates the contact.
        /// </summary>
        public string SyncWithSalesforce()
        {
            QueryResult qr = null;
            // These options are set again here because UpdateContactItem pages through results
            // that depend on the batch size set on the binding.
            binding.QueryOptionsValue = new QueryOptions();
            binding.QueryOptionsValue.batchSize =  250;
            binding.QueryOptionsValue.batchSizeSpecified = true;

            string strRetCode = "";
            // Create New Item
            if (contact.Id == null)
            {
                // A null ID means the contact was built from AddValue calls without the Contact_ID
                // key.
                Write("\r\n Contact ID is null, Create...");
                strRetCode = CreateContactItem();
                return strRetCode;
            }

            try
            {
                Write("\r\nImport query...");
                // Only the record count matters here, not the returned field values.
                qr = binding.query("select FirstName, LastName, Name, Department, Email, Fax from " +
                    "Contact WHERE Id='" + EscapeSoql(contact.Id) + "'");

                if (qr.size > 0)
                {
                    for (int i = 0; i < qr.records.Length; i++)
                    {
                        Write("\r\nUpate...");
                        // Returns on the first record, so a contact that exists on the server is
                        // always updated, never created again.
                        strRetCode = UpdateContactItem(contact.Id);
                        return strRetCode;
                    }
                }
                else
                {
                    if (contact.Id != null)
                    {
                        // The stale ID matches no server record, so it is blanked before the
                        // contact is sent as a new record.
                        contact.Id = "";
                    }
                    
                    // The result of the create is not returned at once; it falls through to the
                    // final return below.
                    strRetCode = CreateContactItem();
                }

            }
            catch (SoapException e)
            {
                Write(e.Message);
                Write(e.Code.Name);
                return "Error:" + e.Code.Name;
            }
            catch (Exception e)
            {
                Write(e.Message);
                return "Error:" + e.Message;
            }

            // Holds either the new contact's ID or an "Error:" string from CreateContactItem.
            return strRetCode;

        }
        /// <summary>
        /// add a string value to contact item by field key
        /// </summary>
        /// <param name="key">fileld key</param>
        /// <param name="value">string value</param>
        public void AddValue(int key, string value)
        {
            // Unknown keys fall to the default case and change nothing. Requires InitContactItem
            // first, because every case writes to contact or note.
            switch (key)
            {
                // Setting an ID here makes SyncWithSalesforce try an update before falling back to
                // a create.
                case Contact_ID:
                    contact.Id = value;
                    Write("\r\nID:" + value);
                    break;
                case NAME:
                    contact.Name = value;
                    Write("\r\nName: " + value);
                    break;
                case FIRSTNAME:
                    contact.FirstName = value;
                    Write("\r\nFirstName: " + value);
                    break;
                case LASTNAME:
                    contact.LastName = value;
                    Write("\r\nLastName: " + value);
                    break;
                case DEPARTMENT:
                    contact.Department = value;
                    Write("\r\nDepartment:" + value);
                    break;
                case JOB_TITLE:
                    contact.Title = value;
                    Write("\r\nTitle:" + value);
                    break;
                case OTHERPHONE:
                    contact.OtherPhone = value;
                    Write("\r\nOtherPhone" + value);
                    break;
                case PHONE:
                    contact.Phone = value;
                    Write("\r\nPhone: " + value);
                    break;

                case HOMEPHONE:
                    contact.HomePhone = value;
                    Write("\r\nHome Phone:" + value);
                    break;

                case MOBILEPHONE:
                    contact.MobilePhone = value;
                    Write("\r\nMobilePhone: " + value);
                    break;

                case FAX:
                    contact.Fax = value;
                    Write("\r\nFax:" + value);
                    break;

                case EMAIL:
                    contact.Email = value;
                    Write("\r\nEamil:" + value);
                    break;

                case NOTE:
                    // The NOTE key fills the note body, which the create and update paths save
                    // with the fixed title.
                    note.Body = value;
                    Write("\r\nNote:" + value);
                    break;

                case MAILINGSTREET:
                    contact.MailingStreet = value;
                    Write("\r\nMailingStreet: " + value);
                    break;
                case MAILINGCITY:
                    contact.MailingCity = value;
                    Write("\r\nMailingCity: " + value);
                    break;
                case MAILINGSTATE:
                    contact.MailingState = value;
                    Write("\r\nMailingState: " + value);
                    break;
                case MAILINGPOSTALCODE:
                    contact.MailingPostalCode = value;
                    Write("\r\nMailingPostalCode: " + value);
                    break;
                case MAILINGCOUNTRY:
                    contact.MailingCountry = value;
                    Write("\r\nMailingCountry: " + value);
                    break;
                case OTHERSTREET:
                    contact.OtherStreet = value;
                    Write("\r\nOtherStreet: " + value);
                    break;
                case OTHERCITY:
                    contact.OtherCity = value;
                    Write("\r\nOtherCity: " + value);
                    break;
                case OTHERSTATE:
                    contact.OtherState = value;
                    Write("\r\nOtherState: " + value);
                    break;
                case OTHERPOSTALCODE:
                    contact.OtherPostalCode = value;
                    Write("\r\nOtherPostalCode: " + value);
                    break;
                case OTHERCOUNTRY:
                    contact.OtherCountry = value;
                    Write("\r\nOtherCountry: " + value);
                    break;
                case BIRTHDATE:
                    // A null value leaves any earlier birthdate in place.
                    if (value != null)
                    {
                        // Convert.ToDateTime parses with the current culture, and it throws
                        // FormatException for text it cannot read. That exception is not caught
                        // here and reaches the caller.
                        DateTime birthday = Convert.ToDateTime(value);
                        contact.Birthdate = birthday;
                        Write("\r\nBirthdate: " + birthday);
                    }
                    break;

                default:
                    break;

            }
            return;
        }

        /// <summary>
        /// get the string value from contact item by field key
        /// </summary>
        /// <param name="FieldId">filed key</param>
        /// <returns> string filed value</returns>
        public string GetValue(int FieldId)
        {
            // Returns the field selected by FieldId. It returns an empty string when the field is
            // null, when the key is unknown, and for key 0, so callers cannot tell an empty field
            // from an unset one.
            switch (FieldId)
            {
                case NAME:
                    if (contact.Name != null)
                    {
                        Write("\r\nName: " + contact.Name);
                        return contact.Name;
                    }

                    break;
                case FIRSTNAME:
                    if (contact.FirstName != null)
                    {
                        Write("\r\nFirstName: " + contact.FirstName);
                        return contact.FirstName;
                    }

                    break;
                case LASTNAME:
                    if (contact.LastName != null)
                    {
                        Write("\r\nLastName: " + contact.LastName);
                        return contact.LastName;
                    }

                    break;
                case DEPARTMENT:
                    if (contact.Department != null)
                    {

                        Write("\r\nDepartment:" + contact.Department);
                        return contact.Department;
                    }
                    break;
                case JOB_TITLE:
                    if (contact.Title != null)
                    {
                        Write("\r\nTitle:" + contact.Title);
                        return contact.Title;
                    }
                    break;

                case OTHERPHONE:
                    if (contact.OtherPhone != null)
                    {
                        Write("\r\nOtherPhone" + contact.OtherPhone);
                        return contact.OtherPhone;
                    }
                    break;
                case PHONE:
                    if (contact.Phone != null)
                    {
                        Write("\r\nPhone: " + contact.Phone);
                        return contact.Phone;
                    }
                    break;

                case HOMEPHONE:
                    if (contact.HomePhone != null)
                    {
                        Write("\r\nHome Phone" + contact.HomePhone);
                        return contact.HomePhone;
                    }
                    break;

                case MOBILEPHONE:
                    if (contact.MobilePhone != null)
                    {
                        Write("\r\nMobilePhone: " + contact.MobilePhone);
                        return contact.MobilePhone;
                    }
                    break;

                case FAX:
                    if (contact.Fax != null)
                    {
                        Write("\r\nFax:" + contact.Fax);
                        return contact.Fax;
                    }
                    break;

                case EMAIL:
                    if (contact.Email != null)
                    {
                        Write("\r\nEamil:" + contact.Email);
                        return contact.Email;
                    }

                    break;

                case NOTE:
                    // Unlike the other cases, note is checked for null, so this key can be read
                    // before a note exists.
                    if (note != null)
                    {
                        if (note.Body != null)
                        {
                            Write("\r\nNote: " + note.Body);
                            return note.Body;
                        }
                    }

                    break;

                case MAILINGSTREET:
                    if (contact.MailingStreet != null)
                    {
                        Write("\r\nMailingStreet: " + contact.MailingStreet);
                        return contact.MailingStreet;
                    }

                    break;

                case MAILINGCITY:
                    if (contact.MailingCity != null)
                    {
                        Write("\r\nMailingCity: " + contact.MailingCity);
                        return contact.MailingCity;
                    }

                    break;

                case MAILINGSTATE:
                    if (contact.MailingState != null)
                    {
                        Write("\r\nMailingState: " + contact.MailingState);
                        return contact.MailingState;
                    }

                    break;

                case MAILINGPOSTALCODE:
                    if (contact.MailingPostalCode != null)
                    {
                        Write("\r\nMailingPostalCode: " + contact.MailingPostalCode);
                        return contact.MailingPostalCode;
                    }

                    break;

                case MAILINGCOUNTRY:
                    if (contact.MailingCountry != null)
                    {
                        Write("\r\nMailingCountry: " + contact.MailingCountry);
                        return contact.MailingCountry;
                    }

                    break;

                case OTHERSTREET:
                    if (contact.OtherStreet != null)
                    {
                        Write("\r\nOtherStreet: " + contact.OtherStreet);
                        return contact.OtherStreet;
                    }

                    break;

                case OTHERCITY:
                    if (contact.OtherCity != null)
                    {
                        Write("\r\nOtherCity: " + contact.OtherCity);
                        return contact.OtherCity;
                    }

                    break;

                case OTHERSTATE:
                    if (contact.OtherState != null)
                    {
                        Write("\r\nOtherState: " + contact.OtherState);
                        return contact.OtherState;
                    }

                    break;

                case OTHERPOSTALCODE:
                    if (contact.OtherPostalCode != null)
                    {
                        Write("\r\nOtherPostalCode: " + contact.OtherPostalCode);
                        return contact.OtherPostalCode;
                    }

                    break;

                case OTHERCOUNTRY:
                    if (contact.OtherCountry != null)
                    {
                        Write("\r\nOtherCountry: " + contact.OtherCountry);
                        return contact.OtherCountry;
                    }
                    break;

                case BIRTHDATE:
                    if (contact.Birthdate != null)
                    {
                        string year = ((DateTime)contact.Birthdate).Year.ToString();
                        string month = ((DateTime)contact.Birthdate).Month.ToString();
                        string day = ((DateTime)contact.Birthdate).Day.ToString();
                        // The parts are joined without zero padding. Example: 7 March 1985 becomes
                        // "1985-3-7".
                        string Birthday = year + '-' + month + '-' + day;
                        Write("\r\nBirthdate: " + Birthday);
                        return Birthday;
                    }

                    break;

                default:
                    break;

            }   
            // Reached whenever no case returned a value.
            return "";
        }

        /// <summary>
        /// Logout
        /// </summary>
        public string Logout()
        {
            // Ends the server session. Returns an empty string on success and "Error:" plus the
            // cause on failure. The binding keeps its old session header afterwards, so Login must
            // run again before any further call.
            try
            {
                binding.logout();
                Write("Logout... ");
                return "";
            }
            catch (SoapException e)
            {
                Write(e.Code.Name);
                return "Error:" + e.Code.Name;
            }
            catch (Exception e)
            {
                Write("\r\nUnexpected error: " + e.Message);
                return "Error:" + e.Message;
            }

        }
    }
}
