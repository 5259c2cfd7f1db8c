// Logs on to an ACT! database (PAD file), lists its contacts, adds or updates one and reads it back.
// Usage: ActExample <pad file> <full name> <company> [user password]
using System;
using ActLibrary;

class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.WriteLine("usage: ActExample <pad file> <full name> <company> [user password]");
            return 2;
        }
        CActSync act = Open(args);
        int ret = act.Logon();
        Console.WriteLine("Logon: " + ret);
        if (ret != 0)
            return 1;
        for (int i = 0; i < act.ContactCount; i++)
        {
            act.ContactIndex = i;
            act.GetActData();
            Console.WriteLine("  " + act.Name + " | " + act.Company);
        }

        int found = act.FindContactInList("FULLNAME", args[1]);
        if (found >= 0)
        {
            act.ContactIndex = found;
            act.GetActData();
        }
        else
        {
            // A fresh object: its UniqueID is empty, so UpdateActData adds, and the listing's
            // last contact leaves none of its fields in the new one.
            act = Open(args);
            act.Logon();
        }
        act.Name = args[1];
        act.Company = args[2];
        act.UpdateActData();
        Console.WriteLine((found >= 0 ? "Updated " : "Added ") + act.UniqueID);

        act.RetrieveContactList();
        act.ContactIndex = act.FindContactInList("FULLNAME", args[1]);
        act.GetActData();
        Console.WriteLine("Read back: " + act.Name + " | " + act.Company + " | " + act.UniqueID);
        return 0;
    }

    static CActSync Open(string[] args)
    {
        CActSync act = new CActSync();
        act.PADFilePath = args[0];
        if (args.Length >= 5)
        {
            act.ActUserName = args[3];
            act.UserPassword = args[4];
        }
        return act;
    }
}
