using System;
using System.IO;
using System.Xml;

namespace CommandChat.Properties
{
    /// <summary>
    /// 設定: App.WorkPath の XML ファイル 1 つに保存する
    /// </summary>
    public sealed class Settings
    {
        private const string FileName = "CommandChat.xml";

        /// <summary>
        /// 設定のインスタンス
        /// </summary>
        public static Settings Default { get; } = new Settings();

        /// <summary>
        /// Each default holds when its element is absent from the file.
        /// </summary>
        public string CurrentFolder { get; set; } = string.Empty;
        public int    MaxHistory    { get; set; } = App.MaxHistory;
        public bool   Record        { get; set; } = true;
        public string HistoryDlg    { get; set; } = string.Empty;
        public string ColorDlg      { get; set; } = string.Empty;
        public string BackColor     { get; set; } = string.Empty;
        public string InpBColor     { get; set; } = string.Empty;
        public string OutBColor     { get; set; } = string.Empty;
        public int    ZoomingRate   { get; set; } = 100;

        /// <summary>
        /// 設定ファイルのパス
        /// </summary>
        private static string FilePath => Path.Combine(App.WorkPath, FileName);

        /// <summary>
        /// 設定を読み込む: the defaults stay when the file is missing or unreadable
        /// </summary>
        public void LoadSetting()
        {
            if (!File.Exists(FilePath)) return;
            // A bad number or boolean, or broken XML, ends the read at that point. Settings
            // already read keep their new values and the rest keep their defaults.
            try
            {
                using XmlReader reader = XmlReader.Create(FilePath);
                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element) continue;
                    // The root <Settings> element is never checked, so names match at any depth.
                    // Element order matters only for History.
                    switch (reader.Name)
                    {
                        // ReadString returns an empty string for an empty element such as
                        // <CurrentFolder />, so blank values come back as blank.
                        case "CurrentFolder": CurrentFolder = reader.ReadString(); break;
                        case "MaxHistory":    MaxHistory    = XmlConvert.ToInt32(reader.ReadString()); break;
                        case "Record":        Record        = XmlConvert.ToBoolean(reader.ReadString()); break;
                        case "HistoryDlg":    HistoryDlg    = reader.ReadString(); break;
                        case "ColorDlg":      ColorDlg      = reader.ReadString(); break;
                        case "BackColor":     BackColor     = reader.ReadString(); break;
                        case "InpBColor":     InpBColor     = reader.ReadString(); break;
                        case "OutBColor":     OutBColor     = reader.ReadString(); break;
                        case "ZoomingRate":   ZoomingRate   = XmlConvert.ToInt32(reader.ReadString()); break;
                        case "History":
                            // ReadHistory reads up to </History>, which an empty <History /> lacks.
                            if (!reader.IsEmptyElement) App.ReadHistory(reader);
                            break;
                    }
                }
            }
            catch (Exception) { /* nop */ }
        }

        /// <summary>
        /// 設定を保存する
        /// </summary>
        public void SaveSetting()
        {
            using XmlWriter writer = XmlWriter.Create(FilePath, new XmlWriterSettings { Indent = true });
            writer.WriteStartElement("Settings");
            writer.WriteElementString("CurrentFolder", CurrentFolder);
            // XmlConvert writes culture-invariant text, such as true rather than True. This is the
            // form the XmlConvert parsers in LoadSetting accept.
            writer.WriteElementString("MaxHistory",    XmlConvert.ToString(MaxHistory));
            writer.WriteElementString("Record",        XmlConvert.ToString(Record));
            writer.WriteElementString("HistoryDlg",    HistoryDlg);
            writer.WriteElementString("ColorDlg",      ColorDlg);
            writer.WriteElementString("BackColor",     BackColor);
            writer.WriteElementString("InpBColor",     InpBColor);
            writer.WriteElementString("OutBColor",     OutBColor);
            writer.WriteElementString("ZoomingRate",   XmlConvert.ToString(ZoomingRate));
            // Last: ReadHistory sizes the buffer from MaxHistory, which must be read before it.
            App.WriteHistory(writer);
            writer.WriteEndElement();
        }
    }
}
