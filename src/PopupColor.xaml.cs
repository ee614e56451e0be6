/*
 * Dialog where the user picks the main window's three colors (background, input and output) from
 * the named WPF colors or from a separate picker window, previewing each choice on the main window
 * as it is made. The constructor parses the three incoming color strings and hooks window
 * placement, so the dialog reopens at its saved spot or centred on its owner. On Loaded it fills
 * one shared color list, and each combo box binds to that list in its own Loaded handler. OK
 * applies the selections, or nothing extra if reset is checked, while Cancel puts back the colors
 * captured when the dialog opened.
 */
using ControlLibrary;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Reflection;
using System.Windows.Interop;
using CommandChat.Properties;

namespace CommandChat
{
	/// <summary>
	/// Interaction logic for PopupColor.xaml
	/// </summary>
	public partial class PopupColor : Window
	{
		#region "Public Procedure"
		public delegate bool ChangeFunction(string code);
		#endregion

		#region "Private 変数"
		/// <summary>
		/// The one open picker window; its Closed handler sets this back to null, so the next label
		/// click creates a new picker.
		/// </summary>
		private ColorPickDlg? _colorPick = null;
		private readonly ColorTheme _Theme = new();
		/// <summary>
		/// Colors as they were on opening, kept so Cancel can restore them after live previews.
		/// </summary>
		private Color BackColor;
		private Color InpBColor;
		private Color OutBColor;
		/// <summary>
		/// Set at the end of SourceInitialized; until then Color_SelectionChanged ignores every
		/// selection change.
		/// </summary>
		bool _initial = false;
		/// <summary>
		/// Shared by all three combo boxes, so a custom color appended by ColorUpdate shows up in
		/// every list.
		/// </summary>
		private readonly List<ColorData> colorList = new();
		#endregion

		public PopupColor(string back, string inpB, string outB)
		{
			InitializeComponent();
			Loaded += PopupColor_Loaded;
			MouseLeftButtonDown += (s, ex) => DragMove();

			// 表示される前に位置を調整しておく。
			SourceInitialized += (s, e) =>
			{
				var dpi = DpiHelper.GetDpi(System.Windows.Forms.Screen.PrimaryScreen);
				WINDOWPLACEMENT wp = WINDOWPLACEMENT.CreateFromCsv(Settings.Default.ColorDlg);
				// A saved rectangle whose left edge is not less than its right is treated as no
				// saved position.
				if (wp.rcNormalPosition_left < wp.rcNormalPosition_right)
				{
					int left = wp.rcNormalPosition_left;
					int top = wp.rcNormalPosition_top;
					// The saved coordinates are device pixels, so the DIP size is scaled up for
					// CheckScreen and the result scaled back down; at scale 1.5 a saved left of
					// 300 gives Left 200.
					int right = (int)(left + ActualWidth * dpi.DpiScaleX);
					int bottom = (int)(top + ActualHeight * dpi.DpiScaleY);
					Win32API.CheckScreen(ref left, ref top, ref right, ref bottom);

					Left = left / dpi.DpiScaleX;
					Top = top / dpi.DpiScaleY;
				}
				else
				{
					Left = Owner.Left + (Owner.Width - ActualWidth) / 2.0;// 親ウィンドウの中央に配置
					Top = Owner.Top + (Owner.Height - ActualHeight) / 2.0;
				}
				_initial = true;
			};

			Closing += (s, e) => Settings.Default.ColorDlg = Win32API.GetWindowPosition(this, "");

			BackColor = ColorData.ConvertColor(back, MainWindow.DefaultBack);
			InpBColor = ColorData.ConvertColor(inpB, MainWindow.DefaultInpB);
			OutBColor = ColorData.ConvertColor(outB, MainWindow.DefaultOutB);
		}

		private nint Handle
		{
			get { return new WindowInteropHelper(this).Handle; }
		}

		private void PopupColor_Loaded(object sender, RoutedEventArgs e)
		{
			_Theme.Setup(null, false);

			// WndProc フックの登録
			var source = HwndSource.FromHwnd(Handle);
			// Routes window messages to WndProc, where the theme helper can act on them.
			source.AddHook(WndProc);

			// 設定窓の色リストを作成
			var prop = typeof(Colors).GetProperties();
			// Reflection over the static Colors properties yields every named WPF color.
			foreach (var v in prop)
			{
				if ("Transparent" != v.Name)
					colorList.Add(new ColorData((Color)v.GetValue(null, null), ""));
			}
		}

		private nint WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// The message is marked handled only when CheckTheme returns true, and zero is
			// returned either way.
			if (_Theme.CheckTheme(this, msg, lParam, true))
				handled = true;
			return IntPtr.Zero;
		}

		private void Color_Loaded(object sender, RoutedEventArgs e)
		{
			if (sender is not ComboBox cmb)
				return;

			switch (cmb.Name)
			{
				case "backColor":
					ColorUpdate(cmb, BackColor);
					break;

				case "inpBColor":
					ColorUpdate(cmb, InpBColor);
					break;

				case "outBColor":
					ColorUpdate(cmb, OutBColor);
					break;

				default:
					return;
			}
		}

		private void ColorUpdate(ComboBox cmb, Color code)
		{
			cmb.ItemsSource = colorList;
			// When the color matches no entry, it is appended with an empty name. ItemsSource is
			// cleared and set again because a plain List raises no change notice, and FindLast
			// selects the entry just added.
			cmb.SelectedItem = colorList.Find(s => s.Code == code);
			if (cmb.SelectedItem == null)
			{
				colorList.Add(new ColorData(code, ""));
				cmb.ItemsSource = null;
				cmb.ItemsSource = colorList;
				cmb.SelectedItem = colorList.FindLast(s => s.Code == code);
			}
		}

		private void Color_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!_initial)
				return;

			if (sender is not ComboBox cmb)
				return;

			if (cmb.SelectedItem is not ColorData info)
				return;

			MainWindow? parent = Application.Current.MainWindow as MainWindow;
			switch (cmb.Name)
			{
				case "backColor":
					parent.ChangeBackColor(info.Code);
					break;

				case "inpBColor":
					parent.ChangeInpBColor(info.Code);
					break;

				case "outBColor":
					parent.ChangeOutBColor(info.Code);
					break;

				default:
					return;
			}
		}

		private void Label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (!backColor.IsEnabled)
				return;
			if (sender is not Label lbl)
				return;
			if (lbl.Target is not ComboBox cmb)
				return;
			if (cmb.SelectedItem is not ColorData info)
				return;
			// If a picker is already open, it is retargeted to this combo box instead of a second
			// picker being opened.
			if (_colorPick != null && _colorPick.IsVisible)
			{
				_colorPick.setData(cmb, (string)lbl.Content, info.Code);
				return;
			}

			_colorPick = new ColorPickDlg(this);
			_colorPick.setData(cmb, (string)lbl.Content, info.Code);
			_colorPick.Closed += colorPick_Closed;
			_colorPick.EventColorOK += colorPick_EventColorOK;
			_colorPick.Show();
		}

		private void colorPick_EventColorOK(object sender, EventColorPickerArgs e)
		{
			if (e.element is not ComboBox cmb)
				return;

			// Adds the picked color to the shared list if no entry matches it, then selects it.
			ColorUpdate(cmb, e.color);

			MainWindow? parent = Application.Current.MainWindow as MainWindow;
			switch (cmb.Name)
			{
				case "backColor":
					parent.ChangeBackColor(e.color);
					break;

				case "inpBColor":
					parent.ChangeInpBColor(e.color);
					break;

				case "outBColor":
					parent.ChangeOutBColor(e.color);
					break;

				default:
					return;
			}
		}
		void colorPick_Closed(object? sender, EventArgs e)
		{
			_colorPick = null;
		}

		private void CheckBox_Checked(object sender, RoutedEventArgs e)
		{
			bool bReset = (bool)reset.IsChecked;
			backColor.IsEnabled
				= inpBColor.IsEnabled
				= outBColor.IsEnabled = !bReset;

			// Checking reset disables the combo boxes and restores the main window's default
			// colors at once.
			Update(bReset);

			// ポップアップ表示中は閉じる
			if (bReset && _colorPick != null && _colorPick.IsVisible)
				_colorPick.Close();
		}

		private void OK_Click(object sender, RoutedEventArgs e)
		{
			// When reset is checked, the defaults were already applied in CheckBox_Checked.
			if (reset.IsChecked == false)
				Update(false);

			this.DialogResult = true;
		}

		private void Update(bool reset)
		{
			MainWindow? parent = Application.Current.MainWindow as MainWindow;
			// 前景と背景を戻す
			if (reset)
			{
				parent.ResetBackColor();
				return;
			}

			// 各色を設定する
			ColorData? back = backColor.SelectedItem as ColorData;
			ColorData? inpB = inpBColor.SelectedItem as ColorData;
			ColorData? outB = outBColor.SelectedItem as ColorData;

			// A combo box with no ColorData selected leaves that color unchanged.
			if (back != null)
				parent.ChangeBackColor(back.Name);
			if (inpB != null)
				parent.ChangeInpBColor(inpB.Name);
			if (outB != null)
				parent.ChangeOutBColor(outB.Name);
		}

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			MainWindow? parent = Application.Current.MainWindow as MainWindow;
			// Undoes every live preview by reapplying the colors captured in the constructor.
			parent.ChangeBackColor(BackColor);
			parent.ChangeInpBColor(InpBColor);
			parent.ChangeOutBColor(OutBColor);

			this.DialogResult = false;
		}
	}
}
