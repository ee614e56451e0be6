using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.Web.WebView2.Core;
using ControlLibrary;
using CommandChat.Properties;

namespace CommandChat
{
    /// <summary>
    /// メインウィンドウ: コマンドプロンプトをチャットとして表示する
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// PopupColor の既定色
        /// </summary>
        public static readonly Color DefaultBack = Color.FromRgb(131, 175, 240);
        public static readonly Color DefaultInpB = Color.FromRgb(128, 255, 0);
        public static readonly Color DefaultOutB = Color.FromRgb(237, 241, 238);

        /// <summary>
        /// The chat page: commands in bubbles on the right, the shell's output on the left; output
        /// that arrives in pieces is added to the last output bubble.
        /// </summary>
        private const string ChatPage = @"<!DOCTYPE html><html><head><meta charset='utf-8'><style>
body{margin:0;padding:8px;background:var(--back);font:14px Consolas,'MS Gothic',monospace}
div{width:fit-content;max-width:85%;margin:6px 0;padding:6px 10px;border-radius:10px;white-space:pre-wrap;word-break:break-all}
.inp{background:var(--inp);margin-left:auto}
.out{background:var(--out)}
</style></head><body><script>
var last=null;
function color(name,value){document.documentElement.style.setProperty(name,value);}
function show(kind,text){
if(kind=='out'&&last){last.textContent+=text;}
else{last=document.createElement('div');last.className=kind;last.textContent=text;document.body.appendChild(last);}
if(kind=='inp')last=null;
window.scrollTo(0,document.body.scrollHeight);}
</script></body></html>";

        [DllImport("kernel32.dll")]
        private static extern uint GetOEMCP();

        private readonly BindData bindData;
        private Process? shell;
        private bool closing = false;
        /// <summary>
        /// シェルの最後のプロンプトのフォルダ
        /// </summary>
        private string promptFolder = string.Empty;
        /// <summary>
        /// 最後の改行より後の出力
        /// </summary>
        private string outputLine = string.Empty;

        /// <summary>
        /// constructor
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            txtCmd.Watermark = Properties.Resources.M_PROMPT;

            // BindData raises no change for these, so they are set before it is bound.
            bindData = new BindData()
            {
                MinZooming = 25, MaxZooming = 300, ZoomStep = 5, MenuWidth = 60, ZoomWidth = 150,
                ZoomTitle = new Thickness(0, 0, 8, 0), ZoomSlider = new Thickness(0, 0, 8, 0),
                ZoomingRate = Properties.Settings.Default.ZoomingRate,
            };
            bindData.PropertyChanged += (s, e) => {
                webView2.ZoomFactor = bindData.ZoomingRate / 100.0;
                Properties.Settings.Default.ZoomingRate = bindData.ZoomingRate;
            };
            DataContext = bindData;
            webView2.ZoomFactor = bindData.ZoomingRate / 100.0;

            Loaded += MainWindow_Loaded;
            Closing += MainWindow_Closing;
        }

        /// <summary>
        /// ロードされた: the page opens in the cache folder that App.CacheDelete removes at exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            CoreWebView2Environment env = await CoreWebView2Environment.CreateAsync(null, Path.Combine(App.WorkPath, "cache"));
            await webView2.EnsureCoreWebView2Async(env);
            webView2.NavigationCompleted += WebView2_NavigationCompleted;
            webView2.NavigateToString(ChatPage);
        }

        /// <summary>
        /// The page is ready: colours, then the shell.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebView2_NavigationCompleted(object? sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            webView2.NavigationCompleted -= WebView2_NavigationCompleted;
            ChangeBackColor(Properties.Settings.Default.BackColor);
            ChangeInpBColor(Properties.Settings.Default.InpBColor);
            ChangeOutBColor(Properties.Settings.Default.OutBColor);
            StartShell();
        }

        /// <summary>
        /// cmd.exe を起動する; the window closes when it ends
        /// </summary>
        private async void StartShell()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int codePage = (int)GetOEMCP();
            // UTF-8's byte order mark would reach the shell as part of the first command.
            Encoding oem = (65001 == codePage) ? new UTF8Encoding(false) : Encoding.GetEncoding(codePage);
            shell = Process.Start(new ProcessStartInfo("cmd.exe")
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardInputEncoding = oem,
                StandardOutputEncoding = oem,
                StandardErrorEncoding = oem,
                WorkingDirectory = Environment.CurrentDirectory,
            });
            if (shell == null) return;

            if (!string.IsNullOrEmpty(App.Start)) SendCommand(App.Start);

            await Task.WhenAll(ReadOutput(shell.StandardOutput), ReadOutput(shell.StandardError));
            if (!closing) Close();
        }

        /// <summary>
        /// Shows output as it comes: the prompt has no line break to wait for.
        /// </summary>
        /// <param name="reader"></param>
        private async Task ReadOutput(StreamReader reader)
        {
            char[] buffer = new char[4096];
            int count;
            while (0 < (count = await reader.ReadAsync(buffer, 0, buffer.Length)))
            {
                string text = new string(buffer, 0, count);
                ShowBubble("out", text);

                // A prompt such as "C:\path>" ends the output with no line break.
                outputLine += text;
                outputLine = outputLine.Substring(outputLine.LastIndexOf('\n') + 1);
                Match prompt = Regex.Match(outputLine, @"^([A-Za-z]:\\.*)>$");
                if (prompt.Success) promptFolder = prompt.Groups[1].Value;
            }
        }

        /// <summary>
        /// コマンドを送る
        /// </summary>
        /// <param name="command">the line without its line break; "" for Enter alone</param>
        private void SendCommand(string command)
        {
            if (shell == null || shell.HasExited) return;
            shell.StandardInput.Write(command + "\n");

            // Enter alone goes through as "\n", which CheckEnter turns into the Enter mark.
            string entered = History.CheckEnter(command.Length == 0 ? "\n" : command);
            ShowBubble("inp", entered);

            if (!Properties.Settings.Default.Record) return;
            History history = new History(entered, true);
            if (!App.Historys.Contains(history)) App.Historys.Add(history);
        }

        /// <summary>
        /// 吹き出しを表示する
        /// </summary>
        /// <param name="kind">"inp" or "out"</param>
        /// <param name="text"></param>
        private void ShowBubble(string kind, string text)
        {
            _ = webView2.ExecuteScriptAsync($"show('{kind}',{JsonSerializer.Serialize(text)})");
        }

        /// <summary>
        /// コマンド入力欄でキーダウン: Enter sends the line and empties the box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCmd_KeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return != e.Key) return;
            SendCommand(txtCmd.Text);
            txtCmd.Text = string.Empty;
            e.Handled = true;
        }

        /// <summary>
        /// 履歴メニューを開いた: one item per entry, above the separator and the editor item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void History_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource != menuHistory) return;
            while (2 < menuHistory.Items.Count) menuHistory.Items.RemoveAt(0);

            int index = 0;
            foreach (History history in App.Historys)
            {
                // "_" would be read as an access key.
                MenuItem item = new MenuItem() { Header = history.Raw.Replace("_", "__"), Tag = history };
                item.Click += HistoryItem_Click;
                menuHistory.Items.Insert(index++, item);
            }
        }

        /// <summary>
        /// 履歴の項目: an entry ending in Enter is sent at once, another goes into the box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HistoryItem_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as MenuItem)?.Tag is not History history) return;
            if (history.isEnter)
            {
                SendCommand(history.Command);
                return;
            }
            txtCmd.Text = history.Command;
            txtCmd.CaretIndex = txtCmd.Text.Length;
            txtCmd.Focus();
        }

        /// <summary>
        /// コマンド履歴の編集
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void History_Click(object sender, RoutedEventArgs e)
        {
            HistoryDlg dlg = new HistoryDlg() { Owner = this };
            if (dlg.ShowDialog() != true) return;

            App.Historys.Clear();
            App.Historys.Capacity = Properties.Settings.Default.MaxHistory;
            foreach (History history in dlg.History) App.Historys.Add(history);
        }

        /// <summary>
        /// 色の設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackColor_Click(object sender, RoutedEventArgs e)
        {
            Settings settings = Properties.Settings.Default;
            new PopupColor(settings.BackColor, settings.InpBColor, settings.OutBColor) { Owner = this }.ShowDialog();
        }

        /// <summary>
        /// バージョン情報
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Version_Click(object sender, RoutedEventArgs e)
        {
            App.AboutDlg(new WindowInteropHelper(this).Handle);
        }

        /// <summary>
        /// 背景色を変える
        /// </summary>
        /// <param name="name">a colour name or # text</param>
        public void ChangeBackColor(string name)
        {
            Properties.Settings.Default.BackColor = name;
            SetPageColor("--back", name, DefaultBack);
        }

        /// <summary>
        /// 入力の吹き出し色を変える
        /// </summary>
        /// <param name="name">a colour name or # text</param>
        public void ChangeInpBColor(string name)
        {
            Properties.Settings.Default.InpBColor = name;
            SetPageColor("--inp", name, DefaultInpB);
        }

        /// <summary>
        /// 出力の吹き出し色を変える
        /// </summary>
        /// <param name="name">a colour name or # text</param>
        public void ChangeOutBColor(string name)
        {
            Properties.Settings.Default.OutBColor = name;
            SetPageColor("--out", name, DefaultOutB);
        }

        /// <summary>
        /// 背景色を変える
        /// </summary>
        /// <param name="color"></param>
        public void ChangeBackColor(Color color) => ChangeBackColor(color.ToString());

        /// <summary>
        /// 入力の吹き出し色を変える
        /// </summary>
        /// <param name="color"></param>
        public void ChangeInpBColor(Color color) => ChangeInpBColor(color.ToString());

        /// <summary>
        /// 出力の吹き出し色を変える
        /// </summary>
        /// <param name="color"></param>
        public void ChangeOutBColor(Color color) => ChangeOutBColor(color.ToString());

        /// <summary>
        /// 既定の色に戻す
        /// </summary>
        public void ResetBackColor()
        {
            ChangeBackColor(DefaultBack);
            ChangeInpBColor(DefaultInpB);
            ChangeOutBColor(DefaultOutB);
        }

        /// <summary>
        /// ページの色を CSS の rgb() で設定する
        /// </summary>
        /// <param name="variable">the CSS variable</param>
        /// <param name="name">a colour name or # text</param>
        /// <param name="fallback">the colour for empty or bad text</param>
        private void SetPageColor(string variable, string name, Color fallback)
        {
            Color color = ColorData.ConvertColor(name, fallback);
            _ = webView2.ExecuteScriptAsync($"color('{variable}','rgb({color.R},{color.G},{color.B})')");
        }

        /// <summary>
        /// 終了するとき: the shell is ended, its last folder and all settings saved
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Closing(object? sender, CancelEventArgs e)
        {
            closing = true;
            if (shell != null && !shell.HasExited) shell.Kill(true);
            if (!string.IsNullOrEmpty(promptFolder)) Properties.Settings.Default.CurrentFolder = promptFolder;
            Properties.Settings.Default.SaveSetting();
        }
    }
}
