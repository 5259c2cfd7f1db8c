/*
 * Numeric field keys that AddValue casts its int argument to. googleid is 0, and the contact
 * fields start at 4030 with gaps, grouped as name, organization, phones, emails, web pages and
 * notes, then other, business and home addresses of five parts each, then birthday.
 */
namespace GoogleContacts
{
    public enum google_contacts_enum
    {
        googleid = 0,
        name = 4030,
        firstname = 4034,
        middlename = 4035,
        lastname = 4036,
        titlename = 4038,
        suffixname = 4039,
        department = 4040,
        title = 4041,
        company = 4042,
        otherphone = 4048,
        businessphone = 4049,
        homephone = 4051,
        mobilephone = 4052,
        fax = 4057,
        otheremail = 4061,
        businessemail = 4062,
        personalemail = 4063,
        otherwebpage = 4064,
        businesswebpage = 4065,
        homewebpage = 4066,
        ftp = 4068,
        notes = 4070,

        otherstreet = 4086,
        othercity = 4087,
        otherstate = 4088,
        otherzipcode = 4089,
        othercountry = 4090,

        businessstreet = 4091,
        businesscity = 4092,
        businessstate = 4093,
        businesszipcode = 4094,
        businesscountry = 4095,

        homestreet = 4096,
        homecity = 4097,
        homestate = 4098,
        homezipcode = 4099,
        homecountry = 4100,
        birthday = 4104,
    };
}
