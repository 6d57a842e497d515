// Stand-in for Mobile Console's commands and console: LogConsole.Execute parses a line, finds the [ExecutableCommand] class by name among the loaded assemblies and runs it; views opened in it are kept so tests can reach their nodes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MobileConsole.UI;
using UnityEngine;

namespace MobileConsole
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecutableCommandAttribute : Attribute
    {
        public string name;
        public ExecutableCommandAttribute() { }
        public ExecutableCommandAttribute(string name) { this.name = name; }
    }

    public class Command
    {
        public LogConsole console;
        public string name;

        public virtual void Execute() { }
        public virtual void Execute(string[] args) => Execute();

        public static Command Find(string name, LogConsole console) => (console ?? LogConsole.Instance).FindCommand(name);
    }

    public class LogConsole
    {
        private static LogConsole instance;
        private List<Command> commands;

        /// <summary>Stand-in only: the one console of the game (made on first use, dropped by Engine.Reset).</summary>
        public static LogConsole Instance => instance ??= new LogConsole();
        /// <summary>Stand-in only: every line executed, and the views opened, the last one on top.</summary>
        public readonly List<string> history = new List<string>();
        public readonly List<ViewBuilder> views = new List<ViewBuilder>();
        public ViewBuilder CurrentView => views.Count > 0 ? views[views.Count - 1] : null;

        static LogConsole() { Engine.ResetAll += () => instance = null; }

        public IReadOnlyList<Command> Commands => commands ??= LoadCommands();

        public Command FindCommand(string name)
        {
            Command c = Match(name);
            if (c == null) { commands = LoadCommands(); c = Match(name); }
            return c;
        }

        private Command Match(string name) =>
            Commands.FirstOrDefault(c => c.name == name) ?? Commands.FirstOrDefault(c => string.Equals(c.name, name, StringComparison.OrdinalIgnoreCase))
            ?? Commands.FirstOrDefault(c => c.GetType().Name == name);

        /// <summary>Runs a command line: the longest command name the line starts with, then the words after it as arguments.</summary>
        public bool Execute(string commandLine)
        {
            string line = (commandLine ?? "").Trim();
            history.Add(line);
            Command command = MatchLine(line);
            if (command == null) { commands = LoadCommands(); command = MatchLine(line); }
            if (command == null)
            {
                Debug.LogWarning("Command not found: " + line);
                return false;
            }
            string[] args = line.Substring(command.name.Length).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return Engine.Guard(() => { if (args.Length == 0) command.Execute(); else command.Execute(args); });
        }

        private Command MatchLine(string line) =>
            Commands.OrderByDescending(c => c.name.Length).FirstOrDefault(c =>
                line.StartsWith(c.name, StringComparison.OrdinalIgnoreCase) && (line.Length == c.name.Length || line[c.name.Length] == ' '));

        /// <summary>Stand-in only: shows a view; its nodes are built into node views that can be found by name.</summary>
        public void Show(ViewBuilder view)
        {
            view.Build();
            views.Remove(view);
            views.Add(view);
        }

        private List<Command> LoadCommands()
        {
            var list = new List<Command>();
            var known = commands?.ToDictionary(c => c.GetType()) ?? new Dictionary<Type, Command>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !a.FullName.StartsWith("System") && !a.FullName.StartsWith("Microsoft")))
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types.Where(t => typeof(Command).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters))
                {
                    var attribute = t.GetCustomAttribute<ExecutableCommandAttribute>();
                    if (attribute == null) continue;
                    if (!known.TryGetValue(t, out Command c))
                    {
                        c = (Command)Activator.CreateInstance(t, true);
                        c.name = attribute.name ?? t.Name;
                        c.console = this;
                    }
                    list.Add(c);
                }
            }
            return list;
        }
    }

    public class VCPanel
    {
        private static VCPanel instance;
        public static VCPanel Instance => instance ??= new VCPanel();
        /// <summary>Stand-in only: whether the panel is shown, and its console.</summary>
        public bool IsShown { get; private set; }
        public LogConsole console => LogConsole.Instance;

        static VCPanel() { Engine.ResetAll += () => instance = null; }

        public void Show(bool show) => IsShown = show;
    }
}
