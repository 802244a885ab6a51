/*
 * Adds a pull-down menu to the AutoCAD menu bar and a ribbon tab whose buttons run commands in the
 * active drawing. On load AutoCAD calls Initialize, which builds the COM menu and then the ribbon
 * tab, and on unload Terminate removes the tab by the shared MY_TAB_ID. Each ribbon button stores
 * its command text in CommandParameter, and an AskCommandHandler sends that text to the active
 * document when the button is clicked. Button images are embedded GDI bitmaps converted to WPF
 * sources. A separate helper packs a byte array into a WM_COPYDATA message and sends it to a
 * window handle.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;

using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.Windows;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using ObvoLin.Properties;
using System.Runtime.InteropServices;


namespace ObvoLin
{
    /// <summary>
    /// Because it implements IExtensionApplication, AutoCAD creates it and calls Initialize when
    /// the assembly loads and Terminate when it unloads.
    /// </summary>
    public class CustomRibbon : IExtensionApplication
    {
        private static string AddInPath = typeof(CustomRibbon).Assembly.Location;
        /// <summary>
        /// Directory that contains the loaded add-in assembly, derived from AddInPath.
        /// </summary>
        private static string ButtonIconsFolder = System.IO.Path.GetDirectoryName(AddInPath);

        /// <summary>
        /// Used as the CommandHandler of the ribbon buttons; CanExecute returns true, so this
        /// handler never disables a button.
        /// </summary>
        public class AskCommandHandler : ICommand
        {
            public bool CanExecute(object parameter)
            {
                return true;
            }
            public event EventHandler CanExecuteChanged;
            public void Execute(object parameter)
            {
                // The clicked button arrives as the parameter; any other object fails the as-cast
                // and is ignored.
                RibbonButton button = parameter as RibbonButton;
                if (button != null)
                {
                    // The CommandParameter text is queued as typed input to the active document,
                    // so a trailing space such as in "recentdoc " acts as Enter and runs the
                    // command; the flags activate the document, do not wrap up an inactive one,
                    // and echo the command.
                    Application.DocumentManager.MdiActiveDocument.SendStringToExecute((string)button.CommandParameter, true, false, true);
                }
            }
        }

        /// <summary>
        /// removeRibbon finds the tab by this Id, so it must stay the same as the Id creatRibbon
        /// gives the tab.
        /// </summary>
        private const String MY_TAB_ID = "MY_TAB_ID";

        public CustomRibbon() { }
        public void Initialize()
        {
            // Builds the menu bar entry first, then the ribbon tab.
            AddMenu();
            creatRibbon();
        }
        public void Terminate()
        {
            removeRibbon();
        }

        /// <summary>
        /// Also registered as the AddMenu command; each call adds another pop-up menu to the first
        /// menu group and appends it to the menu bar.
        /// </summary>
        [CommandMethod("AddMenu")]
        public void AddMenu()
        {
            AcadApplication app = (AcadApplication)Application.AcadApplication;

            AcadPopupMenu pPopMenu;
            pPopMenu = app.MenuGroups.Item(0).Menus.Add("设计工具箱");

            AcadPopupMenuItem pPopMenuItem;

            // Passing Count + 1 as the index places each item after those already added; the
            // macro's trailing space runs the command when the item is picked.
            pPopMenuItem = pPopMenu.AddMenuItem(pPopMenu.Count + 1, "最近使用文档", "recentdoc ");
            pPopMenuItem.HelpString = "浏览你最近看过的图纸";

            pPopMenuItem = pPopMenu.AddMenuItem(pPopMenu.Count + 1, "CAD图纸交流", "drawshare ");
            pPopMenuItem.HelpString = "和好友进行图纸交流";

            pPopMenuItem = pPopMenu.AddMenuItem(pPopMenu.Count + 1, "CAD图库大全", "gallery ");
            pPopMenuItem.HelpString = "下载图库";

            // The sub-menu keeps its own item count, so its items are positioned with
            // pPopMenu1.Count rather than the parent's count.
            AcadPopupMenu pPopMenu1 = pPopMenu.AddSubMenu(pPopMenu.Count + 1, "实用小工具 ");

            pPopMenuItem = pPopMenu1.AddMenuItem(pPopMenu1.Count + 1, "迷你截图", "screenshot ");
            pPopMenuItem.HelpString = "迷你截图";

            pPopMenuItem = pPopMenu1.AddMenuItem(pPopMenu1.Count + 1, "科学计算器", "calc ");
            pPopMenuItem.HelpString = "科学计算器";

            pPopMenuItem = pPopMenu1.AddMenuItem(pPopMenu1.Count + 1, "记事本", "notepad ");
            pPopMenuItem.HelpString = "记事本";

            pPopMenuItem = pPopMenu1.AddMenuItem(pPopMenu1.Count + 1, "画图", "mspaint ");
            pPopMenuItem.HelpString = "画图";

            pPopMenuItem = pPopMenu.AddMenuItem(pPopMenu.Count + 1, "关于设计工具箱", "dseeabout ");
            pPopMenuItem.HelpString = "下载图库";

            pPopMenu.AddSeparator(pPopMenu.Count + 1);//分割线
            // MenuBar.Count + 1 places the new menu after every menu already on the menu bar.
            pPopMenu.InsertInMenuBar(app.MenuBar.Count + 1);
        }

        /// <summary>
        /// Also registered as the addMyRibbon command; the tab is added to the live ribbon first,
        /// and the panels then appear in the order they are added.
        /// </summary>
        [CommandMethod("addMyRibbon")]
        public void creatRibbon()
        {
            // 取得当前的 RibbonControl 对象
            RibbonControl ribbonControl = RibbonServices.RibbonPaletteSet.RibbonControl;

            // 创建一个 RibbonTab 对象
            RibbonTab tab = new RibbonTab();
            tab.Title = "工具箱";
            // This Id is what removeRibbon matches when it removes the tab.
            tab.Id = MY_TAB_ID;

            // 添加到现有的 RibbonTab 列表，显示它。
            ribbonControl.Tabs.Add(tab);

            // 添加面板1
            addPanel1(tab);
            // 添加面板2
            addPanel2(tab);
        }
        /// <summary>
        /// A null bitmap gives null; otherwise the bitmap's HBITMAP is wrapped as a WPF source with
        /// no palette, the whole image area (Int32Rect.Empty) and default size options.
        /// </summary>
        public BitmapSource ConvertGDI_To_WPF(Bitmap bm)
        {

            BitmapSource source = null;
            if (null != bm)
            {
                System.IntPtr imageHandle = bm.GetHbitmap();

                source = Imaging.CreateBitmapSourceFromHBitmap(imageHandle, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            }
            return source;

        }


        /// <summary>
        /// Attaches the panel to the tab before filling its source, and all buttons share one
        /// handler instance since it keeps no per-button state.
        /// </summary>
        private void addPanel1(RibbonTab ribTab)
        {
            RibbonPanelSource sourcePanel = new RibbonPanelSource();

            sourcePanel.Title = "资源";

            RibbonPanel panel = new RibbonPanel();

            panel.Source = sourcePanel;

            ribTab.Panels.Add(panel);


            AskCommandHandler askCommand = new AskCommandHandler();
            RibbonButton button = new RibbonButton();
            button.Text = "最近文档 ";
            button.CommandParameter = "recentdoc ";
            button.Image = ConvertGDI_To_WPF(Resources.recentfile);
            button.ShowText = true;
            button.ShowImage = true;
            button.CommandHandler = askCommand;

            RibbonButton button1 = new RibbonButton();
            button1.Text = "图纸交流 ";
            button1.CommandParameter = "drawshare ";
            button1.Image = ConvertGDI_To_WPF(Resources.chat);
            button1.ShowText = true;
            button1.ShowImage = true;
            button1.CommandHandler = askCommand;

            RibbonButton button2 = new RibbonButton();
            button2.Text = "图库大全 ";
            button2.CommandParameter = "gallery ";
            button2.Image = ConvertGDI_To_WPF(Resources.dwgfile);
            button2.ShowText = true;
            button2.ShowImage = true;
            button2.CommandHandler = askCommand;

            RibbonButton button3 = new RibbonButton();
            button3.Text = "软件大全 ";
            button3.CommandParameter = "RuanJianDaQuan";
            button3.Image = ConvertGDI_To_WPF(Resources.softdown);
            button3.ShowText = true;
            button3.ShowImage = true;
            button3.CommandHandler = askCommand;

            // Each RibbonRowBreak starts a new row, so the added buttons are stacked vertically,
            // one per row.
            sourcePanel.Items.Add(button);
            sourcePanel.Items.Add(new RibbonRowBreak());
            sourcePanel.Items.Add(button1);
            sourcePanel.Items.Add(new RibbonRowBreak());
            sourcePanel.Items.Add(button2);
        }

        /// <summary>
        /// Same pattern as addPanel1, with four tool buttons stacked by row breaks.
        /// </summary>
        private void addPanel2(RibbonTab ribTab)
        {
            RibbonPanelSource sourcePanel = new RibbonPanelSource();

            sourcePanel.Title = "小工具";

            RibbonPanel panel = new RibbonPanel();

            panel.Source = sourcePanel;

            ribTab.Panels.Add(panel);
            AskCommandHandler askCommand = new AskCommandHandler();
            RibbonButton button = new RibbonButton();
            button.Text = "迷你截图 ";
            button.CommandParameter = "screenshot ";
            button.Image = ConvertGDI_To_WPF(Resources.tools04);
            button.ShowText = true;
            button.ShowImage = true;
            button.CommandHandler = askCommand;

            RibbonButton button1 = new RibbonButton();
            button1.Text = "科学计算器 ";
            button1.CommandParameter = "calc ";
            button1.Image = ConvertGDI_To_WPF(Resources.tools01);
            button1.ShowText = true;
            button1.ShowImage = true;
            button1.CommandHandler = askCommand;

            RibbonButton button2 = new RibbonButton();
            button2.Text = "记事本 ";
            button2.CommandParameter = "notepad ";
            button2.Image = ConvertGDI_To_WPF(Resources.tools02);
            button2.ShowText = true;
            button2.ShowImage = true;
            button2.CommandHandler = askCommand;

            RibbonButton button3 = new RibbonButton();
            button3.Text = "画图 ";
            button3.CommandParameter = "mspaint ";
            button3.Image = ConvertGDI_To_WPF(Resources.tools03);
            button3.ShowText = true;
            button3.ShowImage = true;
            button3.CommandHandler = askCommand;

            sourcePanel.Items.Add(button);
            sourcePanel.Items.Add(new RibbonRowBreak());
            sourcePanel.Items.Add(button1);
            sourcePanel.Items.Add(new RibbonRowBreak());
            sourcePanel.Items.Add(button2);
            sourcePanel.Items.Add(new RibbonRowBreak());
            sourcePanel.Items.Add(button3);
        }

        /// <summary>
        /// Also registered as the removeMyRibbon command; returns right after removing the first
        /// tab whose Id matches, so the loop never continues over a changed collection, and does
        /// nothing when no tab matches.
        /// </summary>
        [CommandMethod("removeMyRibbon")]
        public void removeRibbon()
        {
            RibbonControl ribbonControl = RibbonServices.RibbonPaletteSet.RibbonControl;

            for (int i = 0; i < ribbonControl.Tabs.Count; i++)
            {
                if (ribbonControl.Tabs[i].Id.Equals(MY_TAB_ID))
                {
                    ribbonControl.Tabs.Remove(ribbonControl.Tabs[i]);
                    return;
                }
            }
        }
        /// <summary>
        /// SetLastError lets the caller read the Win32 error through Marshal.GetLastWin32Error
        /// after the call.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", SetLastError = true)]
        public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        public const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// Field order and types follow the Win32 COPYDATASTRUCT: a caller-defined value, the byte
        /// count and a pointer to the data.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }
        /// <summary>
        /// Looks up a top-level window by class name and window title.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string strClass, string strWindow);
        /// <summary>
        /// Copies the bytes into one unmanaged block, marshals the structure pointing at it into a
        /// second block, and passes that as lParam; for a 5-byte array cbData is 5 and lpData
        /// points to a 5-byte copy. A null array throws at lpdata.Length before anything is
        /// allocated.
        /// </summary>
        public static int SendCopyData(IntPtr hWnd, int dwData, byte[] lpdata)
        {
            COPYDATASTRUCT Data;
            Data = new COPYDATASTRUCT();
            Data.dwData = (IntPtr)dwData;
            Data.cbData = lpdata.Length;
            Data.lpData = System.Runtime.InteropServices.Marshal.AllocHGlobal(lpdata.Length);
            System.Runtime.InteropServices.Marshal.Copy(lpdata, 0, Data.lpData, lpdata.Length);

            IntPtr lparam = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(Data));//申请内存
            System.Runtime.InteropServices.Marshal.StructureToPtr(Data, lparam, false);

            int result = 0;
            try
            {
                //发送消息
                result = SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, lparam);
            }
            finally
            {
                // SendMessage returns only after the receiver has handled the message, so both
                // blocks can be freed here; the data block is freed on its own because the
                // structure holds only its address.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(Data.lpData);
                System.Runtime.InteropServices.Marshal.DestroyStructure(lparam, typeof(COPYDATASTRUCT));
                System.Runtime.InteropServices.Marshal.FreeHGlobal(lparam);
            }
            return result;
        }
    }
}
