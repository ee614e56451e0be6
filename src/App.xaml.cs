/*
 * Starts and shuts down the application around one shared command history. OnStartup works out
 * whether the app runs as a packaged store app and which working folder to use, reads /ja or /en
 * and a start argument, sets the culture and theme hook, makes sure a WebView2 runtime is
 * available, loads settings, makes sure Historys exists, and shows the main window. OnExit
 * releases the theme hook and, through CacheDelete, waits for the main window's browser process
 * before removing the cache folder under WorkPath. WriteHistory and ReadHistory move Historys to
 * and from a History XML element, and AboutDlg fills VerInfo and shows the version dialog.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Windows.Interop;
using System.IO;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using ControlLibrary;
using System.Xml;
using CommandChat.Properties;

namespace CommandChat
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Shared history buffer, created in ReadHistory or, if nothing assigned it before the main
        /// window is built, in OnStartup with the configured capacity.
        /// </summary>
        public static RingBuffer<History> Historys   { get; private set; } = null;
        /// <summary>
        /// Holds the last argument that is not a language switch; an earlier one is overwritten.
        /// </summary>
        public static string              Start      { get; private set; } = string.Empty;
        public static string              WorkPath   { get; private set; } = string.Empty;
        public static bool                StoreApp   { get; private set; } = false;
        public static VersionInfo         VerInfo    { get; private set; } = new VersionInfo(Assembly.GetExecutingAssembly());

        /// <summary>
        /// Upper bound on entries written by WriteHistory and on the limit accepted by the history
        /// dialog's OK button.
        /// </summary>
        public const  int                 MaxHistory = 60;
        private const string              ArgsURL    = "command-chat:";
        private const string              StoreApplicationName = "YOUR_STORE_PACKAGE_FAMILY_NAME";

        WebView2?             webView2;

        /// <summary>
        /// 起動時の処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // WorkPath depends on localPath from this call, and must be set before WebView2Check,
            // which passes it to the runtime setup, and before CacheDelete uses it.
            StoreApp = Libs.GetStoreLocal(Environment.GetCommandLineArgs()[0], StoreApplicationName, out string localPath);
            WorkPath = AssemblyData.GetFilePath(Assembly.GetExecutingAssembly(), localPath);

            // 引き数
            string Language = string.Empty;
            // Matching ignores case, so "/JA" selects Japanese too; with both switches the later
            // one wins, and with neither Language stays empty when handed to Lang.SetCultureInfo.
            foreach (string s in Libs.ArgumentSplit(e.Args, ArgsURL, out string _))
            {
                switch (s.ToLower())
                {
                    case "/ja":
                        Language = "ja-JP";
                        break;
                    case "/en":
                        Language = "en-US";
                        break;
                    default:
                        Start = s;
                        break;
                }
            }

            // 多言語対応設定
            CommandChat.Properties.Resources.Culture = Lang.SetCultureInfo(Language); 

            // テーマ対応
            ColorTheme.DllHook(false);

            // Without a usable runtime the app stops here, before settings are loaded or any
            // window exists.
            if (!WebView2Check())
            {
                Current.Shutdown();
                return;
            }

            // 設定
            CommandChat.Properties.Settings.Default.LoadSetting();
            // The saved folder is made current only if it still exists, so a removed folder leaves
            // the start directory in place.
            if ( Directory.Exists( CommandChat.Properties.Settings.Default.CurrentFolder ) )   Directory.SetCurrentDirectory( CommandChat.Properties.Settings.Default.CurrentFolder );

            if ( Historys == null ) { Historys = new RingBuffer<History>( CommandChat.Properties.Settings.Default.MaxHistory ); }
            // When Exists is false a single "exit" entry is seeded; its true flag makes History
            // append the newline marker.
            if (!Historys.Exists) { Historys.Add(new History("exit", true)); }

            MainWindow win = new();
            win.Show();
            // Kept so that OnExit can reach the browser process and clear the cache.
            webView2 = win.webView2;
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnExit(ExitEventArgs e)
        {
            ColorTheme.DllFree();
            // Runs after the theme hook is freed and before the base exit handling.
            CacheDelete();
            base.OnExit(e);
        }

        /// <summary>
        /// Webキャッシュ削除
        /// </summary>
        private void CacheDelete()
        {
            if (webView2 == null) return;
            try
            {
                // The process is looked up before Dispose because its id is read through the
                // control's CoreWebView2.
                System.Diagnostics.Process proc = System.Diagnostics.Process.GetProcessById(Convert.ToInt32(webView2.CoreWebView2.BrowserProcessId));
                webView2.Dispose();
                // Waiting up to 3000 ms lets the browser process let go of its files before the
                // cache folder is deleted; any exception on the way, such as the process having
                // already exited, is caught and the shutdown goes on.
                proc.WaitForExit(3000);

                string cachePath = Path.Combine(WorkPath, "cache");
                if (Directory.Exists(cachePath)) Directory.Delete(cachePath, true);
            }
            catch (Exception) { /* nop */}
        }

        /// <summary>
        /// WebView2確認
        /// </summary>
        /// <returns></returns>
        private bool WebView2Check()
        {
            try
            {
                // This call throws WebView2RuntimeNotFoundException when no runtime is installed;
                // the version string itself is discarded.
                _ = CoreWebView2Environment.GetAvailableBrowserVersionString(null, null);
                return true;
            }
            catch (Microsoft.Web.WebView2.Core.WebView2RuntimeNotFoundException)
            {
                // The result of the setup attempt decides whether startup continues; other
                // exceptions are not caught here.
                return Browser.WebView2Setup(WorkPath);
            }
        }

        /// <summary>
        /// コマンド履歴を書き込む
        /// </summary>
        /// <param name="writer"></param>
        public static void WriteHistory(XmlWriter writer)
        {
            writer.WriteStartElement("History");
            // n counts written entries plus one, so the loop stops after MaxHistory of them: after
            // the 60th write n is 61 and 60 < 61 breaks. Empty entries are skipped and do not
            // count.
            int n = 1;
            foreach (var cmd in Historys)
            {
                if (!string.IsNullOrEmpty(cmd.Raw))
                {
                    writer.WriteElementString("Command", cmd.Raw);
                    n++;
                }
                if (MaxHistory < n) break;
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// コマンド履歴を読み込む
        /// </summary>
        /// <param name="reader"></param>
        public static void ReadHistory(XmlReader reader)
        {
            // Replaces any existing buffer, so entries read earlier are discarded.
            Historys = new(CommandChat.Properties.Settings.Default.MaxHistory);

            int n = 1;
            while (reader.Read())
            {
                // Reading ends at the closing History tag, leaving the reader on it for the
                // caller.
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "History") break;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Two element forms are accepted, Command and numbered names CMD01, CMD02 and
                    // so on; empty text adds nothing in either case.
                    if ("Command" == reader.Name)
                    {
                        string cmd = reader.ReadString();
                        if (!string.IsNullOrEmpty(cmd))
                        {
                            Historys.Add(new History(cmd));
                        }
                    }
                    else if (string.Format("CMD{0:00}", n++) == reader.Name)
                    {
                        // "CMD%02d"
                        string cmd = reader.ReadString();
                        if (!string.IsNullOrEmpty(cmd))
                        {
                            Historys.Add(new History(cmd));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// バージョン情報
        /// </summary>
        /// <param name="hwnd"></param>
        public static void AboutDlg(IntPtr hwnd)
        {
            VerInfo.Title     = CommandChat.Properties.Resources.AppName + " Version " + VerInfo.VersionStr;
            // Store installs and other installs get different links in the dialog.
            VerInfo.VectorUrl = StoreApp ? "https://blog.example/CommandChat" : "https://www.vector.co.jp/soft/winnt/util/se522057.html";
            VerInfo.Copyright = "Copyright 2020-2024.";
            VerInfo.IconImage = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Resources/icon.ico"));
            // The window handle passed in becomes the dialog's owner for Show3.
            new AboutDialog(VerInfo).Show3(hwnd);
        }
    }
}
