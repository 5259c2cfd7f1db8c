/*
 * Declares the reading members of the COM interface: contact ids, one contact, its fields.
 */
using System;
using System.Runtime.InteropServices;

namespace GoogleContacts
{
    public partial interface GoogleContactsInterface
    {
        string QueryAllContactId(string FilePath);
        string QueryContact(string ContactId);
        string GetValue(int FieldId);
    }
}
