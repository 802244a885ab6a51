// Stand-in for AutoCAD's COM interop: the application's menu groups and menu bar.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Interop
{
    public class AcadApplication
    {
        public AcadMenuGroups MenuGroups { get; } = new AcadMenuGroups();
        /// <summary>
        /// The menu bar starts empty here, whereas AutoCAD's already holds the menus it shows.
        /// </summary>
        public AcadMenuBar MenuBar { get; } = new AcadMenuBar();
    }

    public class AcadMenuGroups : List<AcadMenuGroup>
    {
        /// <summary>
        /// Holds a single menu group with no menus, whereas in AutoCAD the collection lists the
        /// loaded customization groups and their menus.
        /// </summary>
        public AcadMenuGroups() { Add(new AcadMenuGroup()); }
        public AcadMenuGroup Item(int index) { return this[index]; }
    }

    public class AcadMenuGroup
    {
        public AcadPopupMenus Menus { get; } = new AcadPopupMenus();
    }

    public class AcadPopupMenus : List<AcadPopupMenu>
    {
        public AcadPopupMenu Add(string menuName)
        {
            AcadPopupMenu menu = new AcadPopupMenu(menuName);
            Add(menu);
            return menu;
        }
    }

    public class AcadMenuBar : List<AcadPopupMenu> { }

    // An index past the end appends.
    public class AcadPopupMenu : List<AcadPopupMenuItem>
    {
        public AcadPopupMenu(string name) { Name = name; }
        public string Name { get; }

        public AcadPopupMenuItem AddMenuItem(int index, string label, string macro)
        {
            return Put(index, new AcadPopupMenuItem(label, macro, null));
        }
        public AcadPopupMenu AddSubMenu(int index, string label)
        {
            return Put(index, new AcadPopupMenuItem(label, null, new AcadPopupMenu(label))).SubMenu;
        }
        // A separator has no label.
        public AcadPopupMenuItem AddSeparator(int index)
        {
            return Put(index, new AcadPopupMenuItem(null, null, null));
        }
        public void InsertInMenuBar(int index)
        {
            AcadMenuBar bar = ((AcadApplication)ApplicationServices.Application.AcadApplication).MenuBar;
            bar.Insert(Math.Min(index, bar.Count), this);
        }
        private AcadPopupMenuItem Put(int index, AcadPopupMenuItem item)
        {
            Insert(Math.Min(index, Count), item);
            return item;
        }
    }

    public class AcadPopupMenuItem
    {
        public AcadPopupMenuItem(string label, string macro, AcadPopupMenu subMenu)
        {
            Label = label;
            Macro = macro;
            SubMenu = subMenu;
        }
        public string Label { get; }
        public string Macro { get; }
        public AcadPopupMenu SubMenu { get; }
        public string HelpString { get; set; }
    }
}
