/*
 * Tests CActSync against a small PAD file written as XML into a fresh temporary folder, which
 * Dispose deletes again. The file holds two contacts and one user, Admin with password pw.
 * LoggedOn gives a new instance that has logged on to that file. Further instances read the file
 * again, which lets tests check what an earlier instance wrote. The tests cover logon return
 * codes, finding a contact's position, reading by index or Id, adding, updating or inserting, and
 * reloading the list.
 */
using System;
using System.IO;
using ActLibrary;
using Xunit;

public class ActSyncTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance of this class for each test, so every test gets its own folder
    /// and PAD file.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "act-" + Guid.NewGuid().ToString("N"));
    readonly string pad;

    public ActSyncTests()
    {
        Directory.CreateDirectory(dir);
        pad = Path.Combine(dir, "test.pad");
        // Contact 0 is Ann Baker, with company, home phone and home suffix. Contact 1 is Tom
        // Reyes, with only a business city.
        File.WriteAllText(pad, "<database user='Admin' password='pw'>" +
            "<contact id='11111111-1111-1111-1111-111111111111'><field name='TBL_CONTACT.FULLNAME'>Ann Baker</field>" +
            "<field name='TBL_CONTACT.COMPANYNAME'>Baker Tools</field><field name='TBL_CONTACT.HOME_PHONE'>555-1</field>" +
            "<field name='TBL_CONTACT.HOME_SUFFIX'>12</field></contact>" +
            "<contact id='22222222-2222-2222-2222-222222222222'><field name='TBL_CONTACT.FULLNAME'>Tom Reyes</field>" +
            "<field name='TBL_CONTACT.BUSINESS_CITY'>Denver</field></contact></database>");
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    CActSync LoggedOn()
    {
        CActSync act = new CActSync { PADFilePath = pad, ActUserName = "Admin", UserPassword = "pw" };
        // Asserting the code here stops a test at once if logging on fails, before the test's own
        // checks run.
        Assert.Equal(0, act.Logon());
        return act;
    }

    [Fact]
    public void LogonSetsCountAndMapsFailures()
    {
        IActSync act = LoggedOn();
        Assert.Equal(2, act.ContactCount);

        act.UserPassword = "wrong";
        // A wrong password and an empty one are both expected to give -1, and a file that isn't
        // there gives -2.
        Assert.Equal(-1, act.Logon());
        act.UserPassword = "";
        Assert.Equal(-1, act.Logon());
        act.PADFilePath = Path.Combine(dir, "missing.pad");
        act.UserPassword = "pw";
        Assert.Equal(-2, act.Logon());
    }

    [Fact]
    public void LogonWithPathAloneWhenDatabaseHasNoPassword()
    {
        // Blanks the stored password, so logging on with the path alone is expected to succeed.
        File.WriteAllText(pad, File.ReadAllText(pad).Replace("password='pw'", "password=''"));
        IActSync act = new CActSync { PADFilePath = pad };
        Assert.Equal(0, act.Logon());
        Assert.Equal(2, act.ContactCount);
    }

    [Fact]
    public void FindContactInListGivesPositionOrMinusOne()
    {
        CActSync act = LoggedOn();
        // The field is named in lower case and without the TBL_CONTACT. prefix, yet it is expected
        // to match. Tom Reyes is the second contact, so his position is 1.
        Assert.Equal(1, act.FindContactInList("business_city", "Denver"));
        Assert.Equal(-1, act.FindContactInList("FULLNAME", "Nobody"));
    }

    [Fact]
    public void GetActDataReadsContactAtIndex()
    {
        CActSync act = LoggedOn();
        act.ContactIndex = 0;
        act.GetActData();
        Assert.Equal("11111111-1111-1111-1111-111111111111", act.UniqueID);
        Assert.Equal("Ann Baker", act.Name);
        Assert.Equal("Baker Tools", act.Company);
        Assert.Equal("555-1", act.HomePhone);
        Assert.Equal("12", act.HomePhoneExt);
        // Ann has no city in the file, so City is expected to read as an empty string, not null.
        Assert.Equal("", act.City);
    }

    [Fact]
    public void GetActDataByIDReadsThatContact()
    {
        CActSync act = LoggedOn();
        act.UniqueID = "22222222-2222-2222-2222-222222222222";
        act.GetActDataByID();
        Assert.Equal("Tom Reyes", act.Name);
        Assert.Equal("Denver", act.City);
        Assert.Equal("", act.Company);
    }

    [Fact]
    public void AddContactSavesEveryField()
    {
        CActSync act = LoggedOn();
        act.Name = "Jane Doe";
        act.FirstName = "Jane";
        act.HomePhone = "555-2";
        act.HomePhoneExt = "34";
        act.User10 = "u10";
        act.AddContact();

        // A new instance reads the file again, so this checks that AddContact wrote to disk: two
        // contacts plus Jane gives 3.
        CActSync again = LoggedOn();
        Assert.Equal(3, again.ContactCount);
        again.ContactIndex = again.FindContactInList("FULLNAME", "Jane Doe");
        again.GetActData();
        Assert.Equal("Jane", again.FirstName);
        Assert.Equal("555-2", again.HomePhone);
        Assert.Equal("34", again.HomePhoneExt);
        Assert.Equal("u10", again.User10);
    }

    [Fact]
    public void UpdateActDataUpdatesStoredOrInsertsNew()
    {
        CActSync act = LoggedOn();
        act.UniqueID = "11111111-1111-1111-1111-111111111111";
        act.GetActDataByID();
        act.Company = "New Co";
        act.City = "Reno";
        // HomePhone is blanked before the update, yet the check below still expects 555-1. An
        // empty value is therefore expected to leave the stored field unchanged.
        act.HomePhone = "";
        act.UpdateActData();
        Assert.Equal("11111111-1111-1111-1111-111111111111", act.UniqueID);

        CActSync other = LoggedOn();
        other.UniqueID = "33333333-3333-3333-3333-333333333333";
        other.Name = "Unknown Id";
        other.UpdateActData();
        // An Id that is not in the file is expected to be replaced by a new one, with the contact
        // inserted. The empty Id below inserts too.
        Assert.NotEqual("33333333-3333-3333-3333-333333333333", other.UniqueID);
        other.UniqueID = "";
        other.Name = "Empty Id";
        other.UpdateActData();

        CActSync check = LoggedOn();
        // The two original contacts plus the two inserted by the unknown and empty Ids give 4.
        // Updating Ann adds none.
        Assert.Equal(4, check.ContactCount);
        check.UniqueID = "11111111-1111-1111-1111-111111111111";
        check.GetActDataByID();
        Assert.Equal("New Co", check.Company);
        Assert.Equal("Reno", check.City);
        Assert.Equal("555-1", check.HomePhone);
        Assert.Equal("12", check.HomePhoneExt);
    }

    [Fact]
    public void RetrieveContactListFindsContactAddedSinceLogon()
    {
        CActSync act = LoggedOn();
        CActSync writer = LoggedOn();
        writer.Name = "Late Comer";
        writer.AddContact();
        // The list of act was read at its logon, so a contact added through another instance stays
        // unseen until RetrieveContactList. After that it is the third entry, at index 2.
        Assert.Equal(-1, act.FindContactInList("FULLNAME", "Late Comer"));

        act.RetrieveContactList();
        act.ContactIndex = act.FindContactInList("FULLNAME", "Late Comer");
        Assert.Equal(2, act.ContactIndex);
        act.GetActData();
        Assert.Equal("Late Comer", act.Name);
    }
}
