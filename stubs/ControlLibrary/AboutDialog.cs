// Replaces the maker's ControlLibrary: version data, the About box and the owned message box.
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;

namespace ControlLibrary
{
    /// <summary>
    /// バージョン情報
    /// </summary>
    public class VersionInfo
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="assembly">the assembly whose version is shown</param>
        public VersionInfo(Assembly assembly)
        {
            VersionStr = assembly.GetName().Version?.ToString(3) ?? string.Empty;
        }

        /// <summary>
        /// The assembly version, such as "1.0.0".
        /// </summary>
        public string VersionStr { get; }

        /// <summary>
        /// The title line.
        /// </summary>
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// The program's web page.
        /// </summary>
        public string? VectorUrl { get; set; }

        /// <summary>
        /// The copyright line.
        /// </summary>
        public string Copyright { get; set; } = string.Empty;

        /// <summary>
        /// The program's icon.
        /// </summary>
        public ImageSource? IconImage { get; set; }
    }

    /// <summary>
    /// バージョン情報ダイアログ
    /// </summary>
    public class AboutDialog : Window
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="info">what the box shows</param>
        public AboutDialog(VersionInfo info)
        {
            Title = info.Title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            StackPanel text = new() { Margin = new Thickness(12, 0, 0, 0) };
            text.Children.Add(new TextBlock { Text = info.Title, FontWeight = FontWeights.Bold });
            text.Children.Add(new TextBlock { Text = info.Copyright, Margin = new Thickness(0, 4, 0, 4) });
            if (!string.IsNullOrEmpty(info.VectorUrl))
            {
                Hyperlink link = new(new Run(info.VectorUrl)) { NavigateUri = new Uri(info.VectorUrl) };
                link.RequestNavigate += (s, e) => Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
                text.Children.Add(new TextBlock(link));
            }
            // IsCancel closes the box on a click and on Esc.
            text.Children.Add(new Button { Content = "OK", Width = 80, IsDefault = true, IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 12, 0, 0) });

            StackPanel panel = new() { Orientation = Orientation.Horizontal, Margin = new Thickness(16) };
            panel.Children.Add(new Image { Source = info.IconImage, Width = 32, Height = 32, VerticalAlignment = VerticalAlignment.Top });
            panel.Children.Add(text);
            Content = panel;
        }

        /// <summary>
        /// Shows the box modal, owned by the window.
        /// </summary>
        /// <param name="owner">the owner's window handle</param>
        public bool? Show3(IntPtr owner)
        {
            new WindowInteropHelper(this).Owner = owner;
            return ShowDialog();
        }
    }

    /// <summary>
    /// メッセージボックス
    /// </summary>
    public static class MsgBox
    {
        /// <summary>
        /// A message box owned by the window.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(owner, text, caption, button, icon);
        }
    }
}
