/*
 * Adds two commands to the ACT! host after logon, one to capture cards and one for settings. Each
 * is a Tools menu entry and a Contact Detail Toolbar button, and each starts an external business
 * card executable with a command-line argument. OnLoad only subscribes to logon and logoff.
 * AfterLogon calls AddMenuItem twice, and g_DelMenu carries the toolbar outcome across both calls
 * to decide whether the menu entries stay. Acquire and SetDlg find the executable's folder in the
 * registry and start it through Win32 CreateProcess.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Act.UI;
using Act.UI.Core;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Security;


/// <summary>
/// Sequential layout keeps the fields in declared order, which is what lets these types marshal
/// into the native structures CreateProcess expects; reordering fields would misalign the call.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public class SECURITY_ATTRIBUTES
{
    public int nLength;
    public string lpSecurityDescriptor;
    public bool bInheritHandle;
}

/// <summary>
/// Filled in by CreateProcess. The caller then owns hProcess and hThread and must close both.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct PROCESS_INFORMATION
{
    public IntPtr hProcess;
    public IntPtr hThread;
    public int dwProcessId;
    public int dwThreadId;
}

/// <summary>
/// Passed in zero-initialized by reference, so every startup option is left at its zero value.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
public struct STARTUPINFO
{
    public Int32 cb;
    public string lpReserved;
    public string lpDesktop;
    public Int32 lpTitle;
    public Int32 dwX;
    public Int32 dwY;
    public Int32 dwXSize;
    public Int32 dwYSize;
    public Int32 dwXCountChars;
    public Int32 dwYCountChars;
    public Int32 dwFillAttribute;
    public Int32 dwFlags;
    public Int32 wShowWindow;
    public Int32 cbReserved2;
    public byte lpReserved2;
    public IntPtr hStdInput;
    public IntPtr hStdOutput;
    public IntPtr hStdError;
}

public class BizCardMenuPlugin : IPlugin
{
    private ActApplication ActApp;

    public BizCardMenuPlugin()
    {
    }

    #region ACT! Plug-in interface

    [DllImport("User32.dll")]
    private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

    [DllImport("User32.dll")]
    private static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, string lParam);

    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern bool CreateProcess(
        StringBuilder lpApplicationName,        // file name
        StringBuilder lpCommandLine,            // command line
        SECURITY_ATTRIBUTES lpProcessAttributes, // process security attributes
        SECURITY_ATTRIBUTES lpThreadAttributes,  // thread security attributes
        bool bInheritHandles,                   // handle inheritance flag
        int dwCreationFlags,                    // creation flags
        StringBuilder lpEnvironment,            // pointer to new environment block
        StringBuilder lpCurrentDirectory,       // pointer to current directory name
        ref STARTUPINFO lpStartupInfo,          // pointer to STARTUPINFO
        ref PROCESS_INFORMATION lpProcessInformation); // pointer to PROCESS_INFORMATION

    [DllImport("Kernel32.dll")]
    public static extern uint WaitForSingleObject(
        IntPtr hHandle,  // handle to the object
        uint dwMilliseconds   // time-out interval
        );

    [DllImport("Kernel32.dll")]
    public static extern bool CloseHandle(
            IntPtr hObject   // handle to object
            );

    [DllImport("Kernel32.dll")]
    private static extern bool GetExitCodeProcess(
        IntPtr hProcess, // handle to the process
        ref uint lpExitCode   // termination status
        );

    /// <summary>
    /// Starts true and is shared by both AddMenuItem calls. Any failed toolbar add sets it false,
    /// and nothing resets it afterwards.
    /// </summary>
    bool g_DelMenu = true;
    public void OnLoad(ActApplication APP)
    {
        this.ActApp = APP;
        // Menu and toolbar setup waits for AfterLogon; OnLoad only stores the application for
        // later use.
        APP.AfterLogon += new EventHandler(this.AfterLogon);
        APP.BeforeLogoff += new EventHandler(this.BeforeLogoff);
    }

    /// <summary>
    /// This method is called when ACT! terminates.
    /// The plugin should free any resources at this point.
    /// </summary>
    public void OnUnLoad()
    {

    }

    private void AfterLogon(object Sender, EventArgs e)
    {
        // Each call registers the command under its URN, adds a Tools submenu entry and tries to
        // add a toolbar button with an icon.
        this.AddMenuItem("act-ui://com.act/application/menu/tools/Test", "BizCard", Acquire);
        this.AddMenuItem("act-ui://com.act/application/menu/tools/Test1", "BizCard Setting", SetDlg);
        
        this.ActApp.ActFramework.Database.BeforeDatabaseLock += new Act.Framework.Database.DatabaseLockHandler(this.BeforeDatabaseLock);

        // If both toolbar buttons were added, the menu entries are removed again and only the
        // buttons remain. If either add threw, both menu entries are kept.
        if (g_DelMenu)
        {
            this.RemoveMenuItem("act-ui://com.act/application/menu/tools/Test");
            this.RemoveMenuItem("act-ui://com.act/application/menu/tools/Test1");
        }
    }

    private void BeforeLogoff(object Sender, EventArgs e)
    {
        // Revokes both commands and removes the toolbar buttons; menu entries still present are
        // not removed here.
        this.RemoveToolBarItem("act-ui://com.act/application/menu/tools/Test");
        this.RemoveToolBarItem("act-ui://com.act/application/menu/tools/Test1");
    }

    public void BeforeDatabaseLock(object obj,Act.Framework.Database.DatabaseLockInformation LockInfo)
    {
        
    }

    private void AddMenuItem( string urn, string MenuText, CommandHandler Handler)
    {
        // A missing ACT Install key makes the method return before the command is registered or
        // any UI is added.
        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\ACT\\Install", false);
        if (rk == null)
            return;
        // Removing an existing entry first keeps a repeated logon from leaving two entries with
        // the same URN.
        if( MenuItemExists(urn) )
        {
            RemoveMenuItem(urn);
        }
        CommandBarButton menuItem = new CommandBarButton(MenuText, MenuText, null, urn, (System.Drawing.Image)null, (System.Drawing.Image)null);
        menuItem.DisplayStyle = CommandBarControl.ItemDisplayStyle.TextOnly;
        this.ActApp.RegisterCommand( urn, Handler, RegisterType.Any);
        // The entry is attached under the parent URN; for ".../menu/tools/Test" that parent is
        // ".../menu/tools".
        this.ActApp.Explorer.CommandBarCollection["Connected Menus"].ControlCollection[GetParentControlURN(urn)].AddSubItem(menuItem);          
        string path = (string)rk.GetValue("InstallPath");
        int pathLen = path.Length;
        // Ensures a trailing backslash: "C:\ACT" becomes "C:\ACT\". An empty InstallPath makes
        // Substring(-1, 1) throw, and a missing value makes path null, so Length throws.
        string PATH_SEP = path.Substring(pathLen - 1, 1);
        if (!PATH_SEP.Equals("\\"))
            path = path + '\\';
        System.String iconFile;
        if (MenuText == "BizCard")
        {
            iconFile = path + "SmBizcard.ico";
        }
        else
        {
            iconFile = path + "BCRSet.ico";
        }
        rk.Close();
        // The icon is loaded outside the try, so a missing or unreadable icon file escapes
        // AddMenuItem instead of clearing g_DelMenu.
        System.Drawing.Icon Icon1 = new System.Drawing.Icon(iconFile);
        try
        {
            CommandBar ToolBar = this.ActApp.Explorer.CommandBarCollection["Contact Detail Toolbar"];
            CommandBarButton ToolBarBut1 = new CommandBarButton(MenuText, MenuText, null, urn, Icon1);
            ToolBar.ControlCollection.Add(ToolBarBut1);
        }
    	catch (System.Exception )
        {
            // The failure is recorded rather than rethrown, so the menu entries become the
            // remaining way to reach the command.
            g_DelMenu = false;
        }
              
        
    }
    private bool MenuItemExists(string urn) 
    {
        // A null lookup result is treated as "no such entry".
        return !(this.ActApp.Explorer.CommandBarCollection["Connected Menus"].ControlCollection[urn] == null);
    }

    private string GetParentControlURN(string urn) 
    {
        // Cuts at the last slash, so "a/b/Test" yields "a/b". A URN with no slash makes
        // Substring(0, -1) throw.
        return urn.Substring(0, urn.LastIndexOf(@"/"));           
    }

    private void RemoveMenuItem(string urn) 
    {
        // The item is looked up in the menu collection, then removed from its parent's submenu
        // rather than from the top-level collection.
        CommandBarControl obj = this.ActApp.Explorer.CommandBarCollection["Connected Menus"].ControlCollection[urn];

        this.ActApp.Explorer.CommandBarCollection["Connected Menus"].ControlCollection[GetParentControlURN(urn)].RemoveSubItem(obj);
    }

    private void RemoveToolBarItem(string urn) 
    {
        // Revoking first unbinds the handler even when the toolbar button lookup that follows
        // finds nothing.
        this.ActApp.RevokeCommand(urn);
        
        CommandBarControl obj = this.ActApp.Explorer.CommandBarCollection["Contact Detail Toolbar"].ControlCollection[urn];
        this.ActApp.Explorer.CommandBarCollection["Contact Detail Toolbar"].ControlCollection.Remove(obj);
    }

    private void Acquire(string sDummy)
    {
        // The argument is ignored. Without this registry key the command does nothing and reports
        // nothing.
        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\RenvoRia\\Presto! BizCard 6", false);
        if( rk != null )
        {
            string szPath = (string)rk.GetValue("Path");
            int pathLen = szPath.Length;
            string PATH_SEP = szPath.Substring(pathLen - 1, 1);
            if (!PATH_SEP.Equals("\\"))
                szPath = szPath + '\\';
            string szExe = szPath + "SmBizcard.exe";
            rk.Close();
            // Quoting the executable path keeps a folder with spaces as one token. CreateProcess
            // gets a null application name, so it takes the program from that first token.
            string cmdLine = "\"" + szExe + "\" ACQUIRE";
            STARTUPINFO sinfo = new STARTUPINFO();
            PROCESS_INFORMATION pinfo = new PROCESS_INFORMATION();

            // The child is started without waiting for it to finish. A failed start is thrown as
            // an exception back to the host's command dispatch.
            if (!CreateProcess(null, new StringBuilder(cmdLine), null, null,
                    false, 0, null, null, ref sinfo, ref pinfo))
            {
                throw (new Exception("调用失败"));
            }
            uint RetCode = 0;
            GetExitCodeProcess(pinfo.hProcess, ref RetCode);
            // close the handles 
            CloseHandle(pinfo.hProcess);
            CloseHandle(pinfo.hThread);	    
        }
    }

    private void SetDlg(string sDummy)
    {
        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\RenvoRia\\Presto! BizCard 6", false);
        if (rk != null)
        {
            string szPath = (string)rk.GetValue("Path");
            int pathLen = szPath.Length;
            string PATH_SEP = szPath.Substring(pathLen - 1, 1);
            if (!PATH_SEP.Equals("\\"))
                szPath = szPath + '\\';
            string szExe = szPath + "\\SmBizcard.exe";
            rk.Close();
            // Same launch as Acquire, with SHOWSET in place of ACQUIRE. The child is not waited
            // on, and both handles are closed straight after the start.
            string cmdLine = "\"" + szExe + "\" SHOWSET";
            STARTUPINFO sinfo = new STARTUPINFO();
            PROCESS_INFORMATION pinfo = new PROCESS_INFORMATION();
            

            if (!CreateProcess(null, new StringBuilder(cmdLine), null, null,
                    false, 0, null, null, ref sinfo, ref pinfo))
            {
                throw (new Exception("调用失败"));
            }
            uint RetCode = 0;
            GetExitCodeProcess(pinfo.hProcess, ref RetCode); 
            // close the handles 
            CloseHandle(pinfo.hProcess);
            CloseHandle(pinfo.hThread);
        }            
    }
    
    #endregion
}
