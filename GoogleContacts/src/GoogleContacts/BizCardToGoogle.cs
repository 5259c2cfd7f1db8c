/*
 * Gives names to the Google contact field ids, so that callers of GetValue and AddValue can pass
 * them as plain ints. Each constant equals its google_contacts_enum member. Because the values are
 * const, each one is copied into any assembly that uses it when that assembly is compiled, so
 * renumbering the enum means rebuilding those callers too. A few names differ from the enum member
 * they stand for. The enum's googleid member has no constant here, so code that passes a contact
 * id uses the enum directly.
 */
namespace GoogleContacts
{
    /// <summary>
    /// The field ids that GetValue takes: the same ids AddValue takes, as google_contacts_enum holds them.
    /// </summary>
    public static class BizCardToGoogle
    {
        public const int Name = (int)google_contacts_enum.name;
        public const int FirstName = (int)google_contacts_enum.firstname;
        public const int LastName = (int)google_contacts_enum.lastname;
        public const int Department = (int)google_contacts_enum.department;
        public const int Title = (int)google_contacts_enum.title;
        public const int Company = (int)google_contacts_enum.company;
        public const int OtherPhone = (int)google_contacts_enum.otherphone;
        public const int BusinessPhone = (int)google_contacts_enum.businessphone;
        public const int HomePhone = (int)google_contacts_enum.homephone;
        public const int MobilePhone = (int)google_contacts_enum.mobilephone;
        /// <summary>
        /// Maps to the enum's plain fax member; no other fax constant exists here.
        /// </summary>
        public const int BusinessFax = (int)google_contacts_enum.fax;
        public const int OtherEmail = (int)google_contacts_enum.otheremail;
        public const int BusinessEmail = (int)google_contacts_enum.businessemail;
        public const int PersonalEmail = (int)google_contacts_enum.personalemail;
        /// <summary>
        /// All three website constants map to the enum's webpage members.
        /// </summary>
        public const int OtherWebsite = (int)google_contacts_enum.otherwebpage;
        public const int BusinessWebsite = (int)google_contacts_enum.businesswebpage;
        public const int HomeWebsite = (int)google_contacts_enum.homewebpage;
        public const int FTP = (int)google_contacts_enum.ftp;
        public const int Notes = (int)google_contacts_enum.notes;
        public const int OtherStreet = (int)google_contacts_enum.otherstreet;
        public const int OtherCity = (int)google_contacts_enum.othercity;
        public const int OtherState = (int)google_contacts_enum.otherstate;
        public const int OtherZipCode = (int)google_contacts_enum.otherzipcode;
        public const int OtherCountry = (int)google_contacts_enum.othercountry;
        public const int BusinessStreet = (int)google_contacts_enum.businessstreet;
        public const int BusinessCity = (int)google_contacts_enum.businesscity;
        public const int BusinessState = (int)google_contacts_enum.businessstate;
        public const int BusinessZipCode = (int)google_contacts_enum.businesszipcode;
        public const int BusinessCountry = (int)google_contacts_enum.businesscountry;
        public const int HomeStreet = (int)google_contacts_enum.homestreet;
        public const int HomeCity = (int)google_contacts_enum.homecity;
        public const int HomeState = (int)google_contacts_enum.homestate;
        public const int HomeZipCode = (int)google_contacts_enum.homezipcode;
        public const int HomeCountry = (int)google_contacts_enum.homecountry;
        public const int Birthday = (int)google_contacts_enum.birthday;
    }
}
