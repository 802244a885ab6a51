// Stand-in for AutoCAD's COM interop: the application's menu groups and menu bar.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Interop
{
    public class AcadApplication
    {
        public AcadMenuGroups MenuGroups { get; } = new AcadMenuGroups();
        public AcadMenuBar MenuBar { get; } = new AcadMenuBar();
    }

    public class AcadMenuGroups : List<AcadMenuGroup>
    {
        public AcadMenuGroups() { Add(new AcadMenuGroup()); }
        public AcadMenuGroup Item(int Index) { return this[Index]; }
    }

    public class AcadMenuGroup
    {
        public AcadPopupMenus Menus { get; } = new AcadPopupMenus();
    }

    public class AcadPopupMenus : List<AcadPopupMenu>
    {
        public AcadPopupMenu Add(string MenuName)
        {
            AcadPopupMenu menu = new AcadPopupMenu(MenuName);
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

        public AcadPopupMenuItem AddMenuItem(int Index, string Label, string Macro)
        {
            return Put(Index, new AcadPopupMenuItem(Label, Macro, null));
        }
        public AcadPopupMenu AddSubMenu(int Index, string Label)
        {
            return Put(Index, new AcadPopupMenuItem(Label, null, new AcadPopupMenu(Label))).SubMenu;
        }
        // A separator has no label.
        public AcadPopupMenuItem AddSeparator(int Index)
        {
            return Put(Index, new AcadPopupMenuItem(null, null, null));
        }
        public void InsertInMenuBar(int Index)
        {
            AcadMenuBar bar = ((AcadApplication)ApplicationServices.Application.AcadApplication).MenuBar;
            bar.Insert(Math.Min(Index, bar.Count), this);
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
