/*
 * Exercises CustomRibbon against the AutoCAD stubs: the toolbox menu it appends to the menu bar,
 * the ribbon tab it adds and removes, and the handler its ribbon buttons call. The stubs keep the
 * menu bar, the ribbon tabs and the pending command queue in static objects that every test
 * shares. Tests therefore clear the tabs or the queue before acting. The menu bar is never
 * cleared, so tests read it only through its last entry or a count difference.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.Windows;
using ObvoLin;
using Xunit;

public class CustomRibbonTests
{
    [Fact]
    public void AddMenuAppendsTheToolboxMenuToTheMenuBar()
    {
        new CustomRibbon().AddMenu();

        AcadPopupMenu menu = ((AcadApplication)Application.AcadApplication).MenuBar.Last();
        Assert.Equal("设计工具箱", menu.Name);
        // Each item reads as Label|Macro|HelpString, with null giving empty text. The final "||"
        // is the separator. Each macro that is present ends in a space, which AutoCAD takes as
        // Enter.
        Assert.Equal(new[] { "最近使用文档|recentdoc |浏览你最近看过的图纸", "CAD图纸交流|drawshare |和好友进行图纸交流",
            "CAD图库大全|gallery |下载图库", "实用小工具 ||", "关于设计工具箱|dseeabout |下载图库", "||" },
            menu.Select(i => i.Label + "|" + i.Macro + "|" + i.HelpString));
        Assert.Null(menu[5].Label);
        AcadPopupMenu tools = menu[3].SubMenu;
        Assert.Equal("实用小工具 ", tools.Name);
        Assert.Equal(new[] { "迷你截图|screenshot |迷你截图", "科学计算器|calc |科学计算器", "记事本|notepad |记事本", "画图|mspaint |画图" },
            tools.Select(i => i.Label + "|" + i.Macro + "|" + i.HelpString));
    }

    [Fact]
    public void RemoveRibbonRemovesOnlyTheToolboxTab()
    {
        var tabs = RibbonServices.RibbonPaletteSet.RibbonControl.Tabs;
        tabs.Clear();
        tabs.Add(new RibbonTab { Id = "OTHER" });
        tabs.Add(new RibbonTab { Id = "MY_TAB_ID" });

        new CustomRibbon().removeRibbon();
        Assert.Equal(new[] { "OTHER" }, tabs.Select(t => t.Id));

        // A second call finds no MY_TAB_ID tab and leaves the list as it was.
        new CustomRibbon().removeRibbon();
        Assert.Equal(new[] { "OTHER" }, tabs.Select(t => t.Id));
    }

    [Fact]
    public void ButtonClickSendsItsCommandToTheActiveDocument()
    {
        var pending = Application.DocumentManager.MdiActiveDocument.Pending;
        pending.Clear();
        var handler = new CustomRibbon.AskCommandHandler();

        handler.Execute(new RibbonButton { CommandParameter = "calc " });
        // Across both calls exactly one "calc " must end up queued, so the handler sends for only
        // one of the two argument kinds.
        handler.Execute("calc ");

        Assert.Equal(new[] { "calc " }, pending);
    }

    [Fact]
    public void LoadAddsMenuAndTabAndUnloadRemovesTheTab()
    {
        var menuBar = ((AcadApplication)Application.AcadApplication).MenuBar;
        var tabs = RibbonServices.RibbonPaletteSet.RibbonControl.Tabs;
        tabs.Clear();
        // Other tests leave menus on the shared bar, so the check below expects one more menu than
        // this count.
        int menus = menuBar.Count;
        var app = new CustomRibbon();

        try { app.Initialize(); }
        catch (TypeLoadException) { } // the panels' icons need WPF, which Mono lacks
        Assert.Equal(menus + 1, menuBar.Count);
        Assert.Equal("设计工具箱", menuBar.Last().Name);
        Assert.Equal(new[] { "工具箱|MY_TAB_ID" }, tabs.Select(t => t.Title + "|" + t.Id));

        app.Terminate();
        Assert.Empty(tabs);
    }
}
