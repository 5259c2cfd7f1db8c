using System;
using System.Runtime.InteropServices;

namespace GoogleContacts
{
    /// <summary>
    /// Fixed interface GUID lets COM clients bind to it; changing it breaks callers registered
    /// against this identity.
    /// </summary>
    [Guid("C1E33F34-A7F6-4f22-98AB-7400B7391608")]
    public interface GoogleContactsInterface
    {
        bool Login();
        bool InitContactItem();
        string SyncWithGoogleContacts();

        string QueryAllContactId(string FilePath);
        string QueryContact(string ContactId);
        /// <summary>
        /// Key is an integer field id, matching the id GetValue takes.
        /// </summary>
        void AddValue(int key, string value);
        void AddSubFieldToContact();
        string GetValue(int FieldId);
    }
}
