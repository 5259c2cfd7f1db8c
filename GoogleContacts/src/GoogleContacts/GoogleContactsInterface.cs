/*
 * Exposes a contract to COM: the fixed Guid and ComVisible attributes let COM clients bind to this
 * interface through a stable identifier, independent of .NET type names.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System;
using Google.Contacts;
using Google.GData.Client;
using Google.GData.Extensions;
using Google.GData.Contacts;

namespace GoogleContacts
{
    [Guid("A554F45F-6C81-47CF-B6FE-C70EFCC75232")]
    [ComVisible(true)]
    public partial interface GoogleContactsInterface
    {
        bool InitContactItem();
        bool Login();
        string SyncWithGoogleContacts();
        void AddValue(int key, string value);
        void AddSubFieldToContact();
    }
}
