/*
 * Lets the user edit a working copy of App.Historys as a checked list. On load each entry becomes
 * a CheckedListBoxItem with a numeric key and its check taken from isEnter; the buttons move,
 * delete and add items, and the text box edits the selected item. UpdateButton runs after each
 * change to set which buttons are enabled and which icons they show. On OK the first Size items
 * are turned into new History objects in the History property, with checked items getting the
 * newline marker, and the limit and Record flag are saved; the window position is restored on
 * SourceInitialized and saved on Closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using ControlLibrary;
using CommandChat.Properties;

namespace CommandChat
{
    /// <summary>
    /// コマンド履歴ウィンドウクラス
    /// </summary>
    public partial class HistoryDlg : Window
    {
        /// <summary>
        /// Incremented for every item loaded or added, so keys "1", "2", … stay distinct within
        /// this dialog.
        /// </summary>
        private int UniqueNo = 1;
        private ColorTheme _Theme = new ColorTheme();
        private HisData hisData;
        /// <summary>
        /// Filled only by OK_Click after the limit passes validation; after Cancel it stays empty.
        /// </summary>
        public List<History>   History { get; private set; }

        // ウィンドウハンドル
        private IntPtr Handle => new WindowInteropHelper(this).Handle;

        // システムメニュー
        private ContextMenu? SystemMenu => this.Resources["systemMenu"] as ContextMenu;

        /// <summary>
        /// constructor
        /// </summary>
        public HistoryDlg()
        {
            InitializeComponent();
            Loaded += HistoryDlg_Loaded;
            History = new List<History>();
            Title = Properties.Resources.M_History;

            // 表示したとき
            SourceInitialized += ( s , e ) => {
                uint style = (uint)Win32API.GetWindowLongPtr(Handle, Win32API.GWL_STYLE);
                // Subtracting a one-bit flag from 0xFFFFFFFF gives its complement, so these two
                // lines clear the maximize and minimize boxes.
                style &= 0xFFFFFFFF - Win32API.WS_MAXIMIZEBOX;
                style &= 0xFFFFFFFF - Win32API.WS_MINIMIZEBOX;
                Win32API.SetWindowLongPtr(Handle, Win32API.GWL_STYLE, style);

                // Done here because the window handle first exists at SourceInitialized.
                Win32API.SetWindowPosition(Properties.Settings.Default.HistoryDlg, this);
            };

            // 終了するとき
            Closing += ( s , e ) => {
                // Runs on every close, so the position is saved after Cancel as well as after OK.
                Properties.Settings.Default.HistoryDlg = Win32API.GetWindowPosition(this);
            };

            //-- バインディング
            hisData = new HisData() { Size = Properties.Settings.Default.MaxHistory , Command = string.Empty };
            hisData.PropertyChanged += hisData_PropertyChanged;
            DataContext = hisData;

            txtCmd.Watermark = Properties.Resources.M_PROMPT;
            txtCmd.KeyDown += TxtCmd_KeyDown;

            listBox.NumDispList();
            Record.IsChecked = Properties.Settings.Default.Record;

            // These starting icons are the ones UpdateButton picks for disabled buttons; the
            // Loaded handler replaces them.
            btnUp.DataContext = new { imgUp = FindResource("Arrow2") as BitmapImage };
            btnDn.DataContext = new { imgDn = FindResource("Arrow2") as BitmapImage };
            btnDel.DataContext = new { imgDel = FindResource("Minus2") as BitmapImage };
            btnAdd.DataContext = new { imgAdd = FindResource("Plus2") as BitmapImage };
        }

        /// <summary>
        /// バインディング用プロパティが変更された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hisData_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // コマンド履歴保持数の変更
            if ("Size" == e.PropertyName)
            {
                // The Add button depends on Size, since it is enabled only while the item count is
                // below it.
                UpdateButton();
            }

            // 履歴コマンドの編集
            else if ("Command" == e.PropertyName)
            {
                // Text is copied only into a selected item and only when the box is not empty, so
                // clearing the box never blanks an entry; Items.Refresh redraws the list with the
                // new text.
                if (0<=listBox.SelectedIndex && !string.IsNullOrEmpty(txtCmd.Text))
                {
                    CheckedListBoxItem? itemSelect = listBox.SelectedItem as CheckedListBoxItem;
                    if (itemSelect != null)
                    {
                        itemSelect.DisplayMember = txtCmd.Text;
                        listBox.Items.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// システム・メニューの[移動(☞)]クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Move_Click(object sender, RoutedEventArgs e)
        {
            // Sending SC_MOVE starts the normal keyboard move.
            Win32API.SendMessage(Handle, Win32API.WM_SYSCOMMAND, (IntPtr)Win32API.SC_MOVE, (IntPtr)0);
        }

        /// <summary>
        /// システム・メニューの[サイズ(☞)]クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Size_Click(object sender, RoutedEventArgs e)
        {
            // SC_SIZE starts keyboard sizing, the same way SC_MOVE starts moving.
            Win32API.SendMessage(Handle, Win32API.WM_SYSCOMMAND, (IntPtr)Win32API.SC_SIZE, (IntPtr)0);
        }

        /// <summary>
        /// システム・メニューの[閉じる(☞)]クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// システム・メニュー表示
        /// </summary>
        /// <param name="popupSize"></param>
        /// <param name="targetSize"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public CustomPopupPlacement[] placePopup(Size popupSize, Size targetSize, Point offset)
        {
            // Whatever the sizes, the menu is placed at the target's top-left corner with a
            // vertical primary axis.
            CustomPopupPlacement placement = new CustomPopupPlacement(new Point(0, 0), PopupPrimaryAxis.Vertical);
            return new CustomPopupPlacement[] { placement };
        }

        /// <summary>
        /// システム・メニュー表示
        /// </summary>
        private void ShowContextMenu()
        {
            if (SystemMenu == null) return;
            SystemMenu.PlacementTarget = this;
            SystemMenu.IsOpen = true;
        }

        /// <summary>
        /// キーダウン
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // With Alt held, WPF reports the pressed key in SystemKey, so Alt+Space is caught
            // there and marked handled to show the custom menu instead.
            if (Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.Space)
            {
                ShowContextMenu();
                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// ロードされた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HistoryDlg_Loaded(object sender, RoutedEventArgs e)
        {
            _Theme.Setup(this, false);
            // The hook is added on Loaded because it needs the window handle.
            HwndSource.FromHwnd(Handle).AddHook(WndProc);

            foreach ( var cmd in App.Historys ) {
                // The list shows Command without the newline marker, and the marker becomes the
                // item's check state.
                listBox.Items.Add( new CheckedListBoxItem( cmd.Command , $"{UniqueNo}" , cmd.isEnter ) );
                UniqueNo++;
            }

            txtCmd.Focus();
            UpdateButton();
        }

        /// <summary>
        /// ウィンドウプロシージャ
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"> [In/Out] 処理済みかどうかを受け取り、それを戻します</param>
        /// <returns></returns>
        private IntPtr WndProc( IntPtr hwnd , int msg , IntPtr wParam , IntPtr lParam , ref bool handled )
        {
            Win32API.SystemMenu(ShowContextMenu, msg, wParam, ref handled);

            // The return value is always zero; a theme change also refreshes the text box and
            // marks the message handled.
            if (_Theme.CheckTheme(this, msg, lParam, true))
            {
                txtCmd.ChangeTheme();
                handled = true;
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// コマンド履歴の選択リストボックスの選択が変わったとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox_SelectedItemChanged(object sender, EventArgs e)
        {
            if (listBox.SelectedIndex < 0) return;
            CheckedListBoxItem? itemSelect = listBox.SelectedItem as CheckedListBoxItem;
            if (itemSelect == null) return;
            // Putting the selected item's text in the box makes it ready for editing.
            txtCmd.Text = itemSelect.DisplayMember;
            UpdateButton();
        }

        /// <summary>
        /// 上へボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            // A negative result means nothing moved, so button states are left as they are; down
            // and delete follow the same rule.
            if (listBox.MoveUp() < 0) return;
            UpdateButton();
        }

        /// <summary>
        /// 下へボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDn_Click(object sender, RoutedEventArgs e)
        {
            if (listBox.MoveDown() < 0) return;
            UpdateButton();
        }

        /// <summary>
        /// 削除ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDel_Click(object sender, RoutedEventArgs e)
        {
            if (listBox.Delete() < 0) return;
            UpdateButton();
        }

        /// <summary>
        /// コマンド編集欄でキーダウンが発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtCmd_KeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key)
            {
                // Return adds the text when nothing is selected and otherwise copies it into the
                // selected item through the Command branch; either way the key goes no further.
                if (listBox.SelectedIndex<0)
                {
                    btnAdd_Click(this, new RoutedEventArgs());
                }
                else
                {
                    hisData_PropertyChanged(this, new PropertyChangedEventArgs("Command"));
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// コマンドを追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Empty text adds nothing, but focus still returns to the box.
            if (!string.IsNullOrEmpty(txtCmd.Text))
            {
                // New items start unchecked, so they are stored without the newline marker; the
                // returned index is used to select and scroll to them.
                int pos = listBox.Items.Add(new CheckedListBoxItem(txtCmd.Text, $"{UniqueNo}", false));
                UniqueNo++;
                listBox.SelectedIndex = pos;
                listBox.ScrollIntoView(listBox.SelectedItem);

                txtCmd.Text = string.Empty;

                UpdateButton();
            }
            txtCmd.Focus();
        }

        /// <summary>
        /// ボタン活性の更新
        /// </summary>
        private void UpdateButton()
        {
            int sel = listBox.SelectedIndex;
            int cnt = listBox.Items.Count;

            // With 5 items: selection 0 disables Up only, selection 4 disables Down only, and no
            // selection (−1) disables Up, Down and Delete.
            btnUp.IsEnabled = 0 < sel;
            btnDn.IsEnabled = (0 <= sel) && (sel < cnt - 1);
            btnDel.IsEnabled = 0 <= sel;
            // Add is enabled only below the limit, e.g. with Size 5 and 5 items it is off.
            btnAdd.IsEnabled = cnt < hisData.Size;

            // Enabled buttons get the plain icon and disabled ones the "2" variant.
            btnUp.DataContext = new { imgUp = (btnUp.IsEnabled ? FindResource("Arrow") : FindResource("Arrow2")) as BitmapImage };
            btnDn.DataContext = new { imgDn = (btnDn.IsEnabled ? FindResource("Arrow") : FindResource("Arrow2")) as BitmapImage };
            btnDel.DataContext = new { imgDel = (btnDel.IsEnabled ? FindResource("Minus") : FindResource("Minus2")) as BitmapImage };
            btnAdd.DataContext = new { imgAdd = (btnAdd.IsEnabled ? FindResource("Plus") : FindResource("Plus2")) as BitmapImage };
        }

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes the dialog without touching History or the settings.
            DialogResult = false;
        }

        /// <summary>
        /// OKボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The accepted range 1..App.MaxHistory matches the limit used when saving.
            if (hisData.Size > App.MaxHistory || hisData.Size < 1)
            {
                // An out-of-range limit leaves everything unsaved and returns focus to the limit
                // box.
                MsgBox.Show(this, Properties.Resources.E_MaxHis + "\n( " + Properties.Resources.T_MaxHis + " )", Properties.Resources.M_History, MessageBoxButton.OK, MessageBoxImage.Warning);
                txtMax.Focus();
                return;
            }

            // Items are taken in list order until Size are copied: with Size 10 and 12 items the
            // last two are dropped and the information message below is shown.
            int n = 0;
            foreach ( var itemCheck in listBox.Items )
            {
                if (n < hisData.Size)
                {
                    CheckedListBoxItem? item = itemCheck as CheckedListBoxItem;
                    History.Add(new History(item.DisplayMember, item.IsChecked));
                    n++;
                }
            }
            if (hisData.Size < listBox.Items.Count)
            {
                MsgBox.Show(this, Properties.Resources.W_MaxHis, Properties.Resources.M_History, MessageBoxButton.OK, MessageBoxImage.Information);
            }

            // The limit and the Record flag are saved only on OK, and setting DialogResult to true
            // closes the dialog.
            Properties.Settings.Default.MaxHistory = hisData.Size;
            Properties.Settings.Default.Record = Record.IsChecked.Value;
            DialogResult = true;
        }
    }
}
