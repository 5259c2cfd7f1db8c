/*
 * Tests a menu plugin against an in-process host: each test gets a fresh temp directory holding a
 * copied scanner program, a database file and registry keys, and then loads the plugin before
 * running. Tests log on through the host and then inspect the "Contact Detail Toolbar" bar and the
 * Tools submenu of "Connected Menus". Clicks go through RunCommand with the tool URNs, and the
 * launched program's output is read back from scanner.log. Registry keys are rewritten by every
 * constructor, so a test that deletes one does not affect the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Act.UI;
using Microsoft.Win32;
using Xunit;

public class PluginTests : IDisposable
{
    const string Tools = "act-ui://com.act/application/menu/tools";
    const string InstallKey = "SOFTWARE\\ACT\\Install";
    const string ScannerKey = "SOFTWARE\\RenvoRia\\Presto! BizCard 6";
    static readonly string here = AppDomain.CurrentDomain.BaseDirectory;
    readonly string dir = Path.Combine(Path.GetTempPath(), "plugin-" + Guid.NewGuid().ToString("N"));
    readonly string log;
    readonly ActApplication app = new ActApplication();

    static PluginTests()
    {
        // Runs once, before any instance touches Registry, so every key the tests write lands in a
        // fresh temporary directory shared by all tests in this run.
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "plugin-registry-" + Guid.NewGuid().ToString("N")));
    }

    public PluginTests()
    {
        Directory.CreateDirectory(dir);
        // The scanner key below points at this directory, so a click launches this copy, and the
        // tests read what it records in scanner.log here.
        File.Copy(Path.Combine(here, "scanner", "SmBizcard.exe"), Path.Combine(dir, "SmBizcard.exe"));
        log = Path.Combine(dir, "scanner.log");
        File.WriteAllText(Path.Combine(dir, "db.pad"), "<database user='Admin' password='pw' />");
        // The plugin looks up button icons under this path, and WithoutInstallKeyNothingIsAdded
        // shows that it adds nothing when this key is gone.
        Registry.LocalMachine.CreateSubKey(InstallKey).SetValue("InstallPath", Path.Combine(here, "icons"));
        Registry.LocalMachine.CreateSubKey(ScannerKey).SetValue("Path", dir);
        // Loaded before LogOn, so a test can still change the host's command bars or registry
        // before the plugin reacts at logon.
        new BizCardMenuPlugin().OnLoad(app);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    void LogOn()
    {
        app.LogOn(Path.Combine(dir, "db.pad"), "Admin", "pw");
    }

    List<Act.UI.Core.CommandBarControl> Toolbar
    {
        get { return app.Explorer.CommandBarCollection["Contact Detail Toolbar"].ControlCollection; }
    }

    List<Act.UI.Core.CommandBarControl> ToolsMenu
    {
        get { return app.Explorer.CommandBarCollection["Connected Menus"].ControlCollection[Tools].SubItems; }
    }

    string[] WaitForLog(int lines)
    {
        // Polls up to 100 times at 50 ms (about 5 seconds) until the file has the requested line
        // count, then returns whatever exists, so a slow or absent launch fails on the assertion
        // with the actual content.
        for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < lines); i++)
            Thread.Sleep(50);
        return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
    }

    [Fact]
    public void LogonAddsBothButtonsWithIconsAndTakesMenuEntriesBack()
    {
        LogOn();
        // Order matters: the "/Test" button comes before "/Test1".
        Assert.Equal(new[] { Tools + "/Test", Tools + "/Test1" }, Toolbar.ConvertAll(c => c.Urn));
        Assert.All(Toolbar, c => Assert.NotNull(((Act.UI.Core.CommandBarButton)c).Icon));
        // Once the buttons exist, the matching Tools menu entries are expected to be removed.
        Assert.Empty(ToolsMenu);
    }

    [Fact]
    public void FirstButtonStartsScannerWithAcquire()
    {
        LogOn();
        app.RunCommand(Tools + "/Test");
        Assert.Equal(new[] { "ACQUIRE" }, WaitForLog(1));
    }

    [Fact]
    public void SecondButtonStartsScannerWithShowSet()
    {
        LogOn();
        app.RunCommand(Tools + "/Test1");
        Assert.Equal(new[] { "SHOWSET" }, WaitForLog(1));
    }

    [Fact]
    public void LogoffRevokesCommandsAndRemovesButtons()
    {
        LogOn();
        app.LogOff();
        Assert.Empty(Toolbar);
        // RunCommand throws KeyNotFoundException for a URN that is no longer registered.
        Assert.Throws<KeyNotFoundException>(() => app.RunCommand(Tools + "/Test"));
        Assert.Throws<KeyNotFoundException>(() => app.RunCommand(Tools + "/Test1"));
    }

    [Fact]
    public void WithoutInstallKeyNothingIsAdded()
    {
        Registry.LocalMachine.DeleteSubKeyTree(InstallKey);
        LogOn();
        Assert.Empty(Toolbar);
        Assert.Empty(ToolsMenu);
        Assert.Throws<KeyNotFoundException>(() => app.RunCommand(Tools + "/Test"));
    }

    [Fact]
    public void HostWithoutToolbarKeepsMenuEntries()
    {
        // Removed after OnLoad but before LogOn, so the plugin finds no toolbar at logon and
        // leaves the two menu entries in place.
        app.Explorer.CommandBarCollection.Remove("Contact Detail Toolbar");
        LogOn();
        Assert.Equal(new[] { "BizCard", "BizCard Setting" }, ToolsMenu.ConvertAll(c => c.Text));
    }

    [Fact]
    public void WithoutScannerKeyAClickStartsNothing()
    {
        Registry.LocalMachine.DeleteSubKeyTree(ScannerKey);
        LogOn();
        app.RunCommand(Tools + "/Test");
        app.RunCommand(Tools + "/Test1");
        // A fixed wait replaces WaitForLog, since here the expected result is that no log ever
        // appears.
        Thread.Sleep(300);
        Assert.False(File.Exists(log));
    }
}
