using System.Runtime.InteropServices;

namespace SalesForce
{
    /// <summary>
    /// The COM interface of CSalesForce. Fixed interface GUID lets COM clients bind to it; changing
    /// it breaks callers registered against this identity.
    /// </summary>
    [Guid("5B0E2C77-4D1A-4E8B-9F26-3C8D7A1E6B40")]
    [ComVisible(true)]
    public interface SalesForceInterface
    {
        string Login(string username, string password);
        bool InitContactItem();
        string SyncWithSalesforce();
        string QueryAllContactId(string FilePath);
        string QueryContact(string ContactId);
        /// <summary>
        /// Key is an integer field id, matching the id GetValue takes.
        /// </summary>
        void AddValue(int key, string value);
        string GetValue(int FieldId);
        string Logout();
    }
}
