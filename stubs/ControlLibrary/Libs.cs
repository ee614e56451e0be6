// Replaces the maker's ControlLibrary: start-up helpers (store check, arguments, work folder,
// language, WebView2 runtime setup).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Web.WebView2.Core;

namespace ControlLibrary
{
    /// <summary>
    /// 起動時の補助
    /// </summary>
    public static class Libs
    {
        /// <summary>
        /// Tells a Store install: the exe lies under a WindowsApps folder.
        /// </summary>
        /// <param name="exePath">the program's path</param>
        /// <param name="storeName">the package family name</param>
        /// <param name="localPath">the package's LocalState folder, or "" when not a Store install</param>
        /// <returns>true for a Store install</returns>
        public static bool GetStoreLocal(string exePath, string storeName, out string localPath)
        {
            localPath = string.Empty;
            string[] folders = Path.GetFullPath(exePath).Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (!folders.Contains("WindowsApps", StringComparer.OrdinalIgnoreCase)) return false;

            localPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Packages", storeName, "LocalState");
            return true;
        }

        /// <summary>
        /// Returns the arguments, where one that starts with the URL prefix (any case) is
        /// URL-decoded and split into words; double quotes keep spaces.
        /// </summary>
        /// <param name="args">the command-line arguments</param>
        /// <param name="prefix">the URL prefix, such as "command-chat:"</param>
        /// <param name="url">that URL's text, or ""</param>
        public static string[] ArgumentSplit(string[] args, string prefix, out string url)
        {
            url = string.Empty;
            List<string> list = new();
            foreach (string arg in args)
            {
                if (!arg.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    list.Add(arg);
                    continue;
                }
                url = arg;
                foreach (Match word in Regex.Matches(Uri.UnescapeDataString(arg.Substring(prefix.Length)), "\"([^\"]*)\"|\\S+"))
                {
                    list.Add(word.Groups[1].Success ? word.Groups[1].Value : word.Value);
                }
            }
            return list.ToArray();
        }
    }

    /// <summary>
    /// アセンブリ情報
    /// </summary>
    public static class AssemblyData
    {
        /// <summary>
        /// The folder the program keeps its files in: path when given, else the assembly's folder.
        /// </summary>
        public static string GetFilePath(Assembly assembly, string path)
        {
            if (!string.IsNullOrEmpty(path)) return path;
            return Path.GetDirectoryName(assembly.Location) ?? string.Empty;
        }
    }

    /// <summary>
    /// 多言語対応
    /// </summary>
    public static class Lang
    {
        /// <summary>
        /// Makes the culture (the system's when name is empty) the UI culture.
        /// </summary>
        /// <param name="name">a culture name such as "ja-JP", or ""</param>
        /// <returns>the culture set</returns>
        public static CultureInfo SetCultureInfo(string name)
        {
            CultureInfo culture = string.IsNullOrEmpty(name) ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(name);
            CultureInfo.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            return culture;
        }
    }

    /// <summary>
    /// WebView2 ランタイム
    /// </summary>
    public static class Browser
    {
        /// <summary>
        /// Runs the WebView2 runtime installer that lies in workPath, if any.
        /// </summary>
        /// <returns>true when the runtime is available afterwards</returns>
        public static bool WebView2Setup(string workPath)
        {
            if (!Directory.Exists(workPath)) return false;
            string? setup = Directory.GetFiles(workPath, "MicrosoftEdgeWebView2*.exe").FirstOrDefault();
            if (setup == null) return false;
            try
            {
                using (Process? process = Process.Start(new ProcessStartInfo(setup, "/silent /install") { UseShellExecute = true }))
                {
                    process?.WaitForExit();
                }
                CoreWebView2Environment.GetAvailableBrowserVersionString();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
