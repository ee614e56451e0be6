namespace CommandChat.Properties {
    /// <summary>
    ///  ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、
    // /str オプションと共に ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Resources() {
        }
        
        /// <summary>
        ///  このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CommandChat.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  厳密に型指定されたこのリソース クラスを使用して、現在のスレッドのカルチャをすべてのリソース
        ///  検索についてオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///  履歴件数は最大999件。
        ///999を超える値が設定されていましたが、前回値の 多い方の最大値で保存します。
        ///に等しい文字列を検索します。
        /// </summary>
        public static string E_MaxHis {
            get {
                return ResourceManager.GetString("E_MaxHis", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string E_PdfSave {
            get {
                return ResourceManager.GetString("E_PdfSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///  下記サイトを参照してランタイムを導入してください。
        ///https://developer.microsoft.com/ja-jp/microsoft-edge/webview2/
        ///に等しい文字列を検索します。
        /// </summary>
        public static string E_WebView2 {
            get {
                return ResourceManager.GetString("E_WebView2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string L_Back1 {
            get {
                return ResourceManager.GetString("L_Back1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string L_Back2 {
            get {
                return ResourceManager.GetString("L_Back2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string L_Back3 {
            get {
                return ResourceManager.GetString("L_Back3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string L_Reset {
            get {
                return ResourceManager.GetString("L_Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Allsel {
            get {
                return ResourceManager.GetString("M_Allsel", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_BackColor {
            get {
                return ResourceManager.GetString("M_BackColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_BackReset {
            get {
                return ResourceManager.GetString("M_BackReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Check {
            get {
                return ResourceManager.GetString("M_Check", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Close {
            get {
                return ResourceManager.GetString("M_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Copy {
            get {
                return ResourceManager.GetString("M_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_File {
            get {
                return ResourceManager.GetString("M_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_History {
            get {
                return ResourceManager.GetString("M_History", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Icon {
            get {
                return ResourceManager.GetString("M_Icon", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_IconReset {
            get {
                return ResourceManager.GetString("M_IconReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Image {
            get {
                return ResourceManager.GetString("M_Image", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_MaxHis {
            get {
                return ResourceManager.GetString("M_MaxHis", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Maxm {
            get {
                return ResourceManager.GetString("M_Maxm", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Mini {
            get {
                return ResourceManager.GetString("M_Mini", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Move {
            get {
                return ResourceManager.GetString("M_Move", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_PdfProg {
            get {
                return ResourceManager.GetString("M_PdfProg", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_PdfSaved {
            get {
                return ResourceManager.GetString("M_PdfSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Preview {
            get {
                return ResourceManager.GetString("M_Preview", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Print {
            get {
                return ResourceManager.GetString("M_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_PROMPT {
            get {
                return ResourceManager.GetString("M_PROMPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_READ {
            get {
                return ResourceManager.GetString("M_READ", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Record {
            get {
                return ResourceManager.GetString("M_Record", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_ReOrg {
            get {
                return ResourceManager.GetString("M_ReOrg", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Resize {
            get {
                return ResourceManager.GetString("M_Resize", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Save {
            get {
                return ResourceManager.GetString("M_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_SaveAs {
            get {
                return ResourceManager.GetString("M_SaveAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_ScShot {
            get {
                return ResourceManager.GetString("M_ScShot", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Setting {
            get {
                return ResourceManager.GetString("M_Setting", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Version {
            get {
                return ResourceManager.GetString("M_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string M_Zoom {
            get {
                return ResourceManager.GetString("M_Zoom", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Add {
            get {
                return ResourceManager.GetString("T_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Admin {
            get {
                return ResourceManager.GetString("T_Admin", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Command {
            get {
                return ResourceManager.GetString("T_Command", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Delete {
            get {
                return ResourceManager.GetString("T_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Down {
            get {
                return ResourceManager.GetString("T_Down", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string T_HISTORY {
            get {
                return ResourceManager.GetString("T_HISTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string T_MaxHis {
            get {
                return ResourceManager.GetString("T_MaxHis", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Size {
            get {
                return ResourceManager.GetString("T_Size", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Up {
            get {
                return ResourceManager.GetString("T_Up", resourceCulture);
            }
        }
        
        /// <summary>
        ///  類似した名前のローカライズされた文字列を検索します。
        /// </summary>
        public static string W_MaxHis {
            get {
                return ResourceManager.GetString("W_MaxHis", resourceCulture);
            }
        }
    }
}
