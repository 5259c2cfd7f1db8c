// Plays ACT!'s part for the BizCard plug-in: loads it into the stand-in host, logs on, clicks both
// toolbar buttons (which start the scanner stand-in) and logs off.
// Usage: PluginExample <pad file> <user> <password>   (run with MONO_IOMAP=all)
using System;
using System.IO;
using System.Threading;
using Act.UI;
using Act.UI.Core;
using Microsoft.Win32;

class Program
{
    const string Tools = "act-ui://com.act/application/menu/tools";

    static void Main(string[] args)
    {
        string here = AppDomain.CurrentDomain.BaseDirectory;
        string scanner = Path.Combine(here, "scanner");
        string log = Path.Combine(scanner, "scanner.log");
        // File.Delete does not throw for a missing file; clearing the old log lets the wait below
        // count only this run's lines.
        File.Delete(log);
        // Set before the first Registry use, so Mono keeps its registry in a folder beside the
        // program.
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(here, "registry"));
        Registry.LocalMachine.CreateSubKey("SOFTWARE\\ACT\\Install").SetValue("InstallPath", Path.Combine(here, "icons"));
        Registry.LocalMachine.CreateSubKey("SOFTWARE\\RenvoRia\\Presto! BizCard 6").SetValue("Path", scanner);

        ActApplication app = new ActApplication();
        // The plug-in is loaded before LogOn, so anything it attaches to AfterLogon is in place
        // when LogOn raises that event.
        new BizCardMenuPlugin().OnLoad(app);
        app.LogOn(args[0], args[1], args[2]);
        Print(app, "after logon");

        app.RunCommand(Tools + "/Test");
        app.RunCommand(Tools + "/Test1");
        // Polls up to 50 times at 100 ms each, about 5 seconds, until the log holds two lines;
        // after a timeout, the read below shows whatever is there, or throws if the file never
        // appeared.
        for (int i = 0; i < 50 && (!File.Exists(log) || File.ReadAllLines(log).Length < 2); i++)
            Thread.Sleep(100);
        Console.WriteLine("scanner log:");
        foreach (string line in File.ReadAllLines(log))
            Console.WriteLine("  " + line);

        app.LogOff();
        Print(app, "after logoff");
    }

    static void Print(ActApplication app, string when)
    {
        Console.WriteLine("toolbar " + when + ":");
        // Every toolbar control is cast to CommandBarButton to check its Icon, so a control of
        // another kind there would throw InvalidCastException.
        foreach (CommandBarControl button in app.Explorer.CommandBarCollection["Contact Detail Toolbar"].ControlCollection)
            Console.WriteLine("  [" + button.Text + "] " + button.Urn + (((CommandBarButton)button).Icon != null ? " (icon)" : ""));
        Console.WriteLine("Tools menu " + when + ":");
        // The urn lookup searches sub items too, and gives null when no Tools entry exists.
        foreach (CommandBarControl item in app.Explorer.CommandBarCollection["Connected Menus"].ControlCollection[Tools].SubItems)
            Console.WriteLine("  " + item.Text);
    }
}
