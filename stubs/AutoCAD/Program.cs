// Stand-in for AutoCAD itself: loads a plug-in, runs the commands typed on standard input,
// and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.Windows;

namespace Autodesk.AutoCAD.Runtime
{
    internal static class Program
    {
        private static readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        // Usage: mono acad.exe PATH/PlugIn.dll < commands
        private static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes())
            {
                if (typeof(IExtensionApplication).IsAssignableFrom(type))
                    Run(((IExtensionApplication)Instance(type)).Initialize);
                foreach (MethodInfo method in type.GetMethods())
                    try
                    {
                        foreach (CommandMethodAttribute command in method.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                            commands[command.GlobalName] = method;
                    }
                    catch (System.IO.FileNotFoundException) { } // its signature needs an assembly that is missing (WPF under Mono)
            }
            // The menu bar and ribbon are printed as text where AutoCAD would draw them.
            Show();
            string line;
            while ((line = Console.ReadLine()) != null)
                Execute(line);
            // QUIT is only echoed at the end of input and is never looked up as a command, unlike
            // AutoCAD, where QUIT is a command.
            Console.WriteLine("Command: QUIT");
            foreach (IExtensionApplication app in instances.Values.OfType<IExtensionApplication>())
                Run(app.Terminate);
            Show();
        }

        private static object Instance(Type type)
        {
            object instance;
            if (!instances.TryGetValue(type, out instance))
                instances[type] = instance = Activator.CreateInstance(type);
            return instance;
        }

        private static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine("; error: " + (e is TargetInvocationException ? e.InnerException : e).Message); }
        }

        // Each word is a command; what a command sends with SendStringToExecute runs when it ends.
        private static void Execute(string line)
        {
            Console.WriteLine("Command: " + line);
            foreach (string word in line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                MethodInfo method;
                if (!commands.TryGetValue(word, out method))
                {
                    Console.WriteLine("Unknown command \"" + word.ToUpperInvariant() + "\".  Press F1 for help.");
                    continue;
                }
                Run(() => method.Invoke(Instance(method.DeclaringType), null));
                Show();
                Queue<string> pending = Application.DocumentManager.MdiActiveDocument.Pending;
                while (pending.Count > 0)
                    Execute(pending.Dequeue());
            }
        }

        private static void Show()
        {
            Console.WriteLine("--- screen ---");
            foreach (AcadPopupMenu menu in ((AcadApplication)Application.AcadApplication).MenuBar)
                Show(menu, "");
            foreach (RibbonTab tab in RibbonServices.RibbonPaletteSet.RibbonControl.Tabs)
            {
                Console.WriteLine("[tab] " + tab.Title + " (" + tab.Id + ")");
                foreach (RibbonPanel panel in tab.Panels)
                {
                    Console.WriteLine("  [panel] " + panel.Source.Title);
                    foreach (RibbonButton button in panel.Source.Items.OfType<RibbonButton>())
                        Console.WriteLine("    " + button.Text + " -> " + button.CommandParameter);
                }
            }
        }

        private static void Show(AcadPopupMenu menu, string indent)
        {
            Console.WriteLine(indent + "[menu] " + menu.Name);
            foreach (AcadPopupMenuItem item in menu)
                if (item.SubMenu != null)
                    Show(item.SubMenu, indent + "  ");
                else if (item.Label == null)
                    Console.WriteLine(indent + "  --------");
                else
                    Console.WriteLine(indent + "  " + item.Label + " | " + item.Macro + " | " + item.HelpString);
        }
    }
}
