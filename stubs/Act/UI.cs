// Stand-in for ACT!'s user interface SDK (Act.UI, Act.UI.Core): only what BizCardPlugin calls, plus the
// host's part of ActApplication (log on, run a command as a click does, log off).
using System;
using System.Collections.Generic;
using System.Drawing;
using Act.Framework;
using Act.UI.Core;

namespace Act.UI
{
    public interface IPlugin
    {
        void OnLoad(ActApplication application);
        void OnUnLoad();
    }

    public delegate void CommandHandler(string command);

    public enum RegisterType
    {
        Any
    }

    public class Explorer
    {
        public Dictionary<string, CommandBar> CommandBarCollection { get; private set; }

        internal Explorer()
        {
            CommandBar menus = new CommandBar();
            menus.ControlCollection.Add(new CommandBarControl("Tools", "act-ui://com.act/application/menu/tools"));
            CommandBarCollection = new Dictionary<string, CommandBar>();
            CommandBarCollection["Connected Menus"] = menus;
            CommandBarCollection["Contact Detail Toolbar"] = new CommandBar();
        }
    }

    public class ActApplication
    {
        readonly Dictionary<string, CommandHandler> commands = new Dictionary<string, CommandHandler>();

        public ActApplication()
        {
            Explorer = new Explorer();
        }

        public event EventHandler AfterLogon;
        public event EventHandler BeforeLogoff;

        public ActFramework ActFramework { get; private set; }
        public Explorer Explorer { get; private set; }

        public void RegisterCommand(string urn, CommandHandler handler, RegisterType type)
        {
            commands[urn] = handler;
        }

        public void RevokeCommand(string urn)
        {
            commands.Remove(urn);
        }

        /// <summary>The host's logon: opens the database, then raises AfterLogon.</summary>
        public void LogOn(string padFilePath, string userName, string password)
        {
            ActFramework framework = new ActFramework();
            framework.LogOn(padFilePath, userName, password);
            ActFramework = framework;
            if (AfterLogon != null)
                AfterLogon(this, EventArgs.Empty);
        }

        /// <summary>Runs a registered command as a click on its button does.</summary>
        public void RunCommand(string urn)
        {
            commands[urn](urn);
        }

        public void LogOff()
        {
            if (BeforeLogoff != null)
                BeforeLogoff(this, EventArgs.Empty);
            ActFramework = null;
        }
    }
}

namespace Act.UI.Core
{
    public class CommandBar
    {
        public CommandBar()
        {
            ControlCollection = new CommandBarControlCollection();
        }

        public CommandBarControlCollection ControlCollection { get; private set; }
    }

    public class CommandBarControlCollection : List<CommandBarControl>
    {
        /// <summary>The control with this urn, sub items included, or null.</summary>
        public CommandBarControl this[string urn]
        {
            get
            {
                foreach (CommandBarControl control in this)
                {
                    CommandBarControl found = control.Find(urn);
                    if (found != null)
                        return found;
                }
                return null;
            }
        }
    }

    public class CommandBarControl
    {
        public enum ItemDisplayStyle
        {
            Default,
            TextOnly
        }

        public CommandBarControl(string text, string urn)
        {
            Text = text;
            Urn = urn;
            SubItems = new List<CommandBarControl>();
        }

        public string Text { get; private set; }
        public string Urn { get; private set; }
        public ItemDisplayStyle DisplayStyle { get; set; }
        public List<CommandBarControl> SubItems { get; private set; }

        public void AddSubItem(CommandBarControl item)
        {
            SubItems.Add(item);
        }

        public void RemoveSubItem(CommandBarControl item)
        {
            SubItems.Remove(item);
        }

        internal CommandBarControl Find(string urn)
        {
            if (Urn == urn)
                return this;
            foreach (CommandBarControl item in SubItems)
            {
                CommandBarControl found = item.Find(urn);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class CommandBarButton : CommandBarControl
    {
        /// <summary>
        /// Both constructors drop toolTip and tag; this one also drops both images, leaving Icon
        /// null, whereas ACT! shows them on the button.
        /// </summary>
        public CommandBarButton(string text, string toolTip, object tag, string urn, Image image, Image hotImage)
            : base(text, urn)
        {
        }

        public CommandBarButton(string text, string toolTip, object tag, string urn, Icon icon)
            : base(text, urn)
        {
            Icon = icon;
        }

        public Icon Icon { get; private set; }
    }
}
