// Stand-in for AutoCAD's ribbon: the control, its tabs, panels and buttons.
using System.Collections.Generic;
using System.Windows.Input;

namespace Autodesk.AutoCAD.Ribbon
{
    public static class RibbonServices
    {
        /// <summary>
        /// This is never null here, whereas in AutoCAD it is null until the ribbon has been
        /// created.
        /// </summary>
        public static RibbonPaletteSet RibbonPaletteSet { get; } = new RibbonPaletteSet();
    }

    public class RibbonPaletteSet
    {
        public Autodesk.Windows.RibbonControl RibbonControl { get; } = new Autodesk.Windows.RibbonControl();
    }
}

namespace Autodesk.Windows
{
    public class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
    }

    public class RibbonTab
    {
        public string Title { get; set; }
        public string Id { get; set; }
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    public class RibbonPanelSource
    {
        public string Title { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonItem
    {
        public string Text { get; set; }
    }

    public class RibbonRowBreak : RibbonItem { }

    public class RibbonButton : RibbonItem
    {
        public object CommandParameter { get; set; }
        // A WPF ImageSource in AutoCAD; typed object so that the class loads where WPF is missing.
        public object Image { get; set; }
        public bool ShowText { get; set; }
        public bool ShowImage { get; set; }
        public ICommand CommandHandler { get; set; }
    }
}
