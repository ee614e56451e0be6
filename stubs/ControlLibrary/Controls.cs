// Replaces the maker's ControlLibrary: the controls of the history editor (number box, text box
// with a hint, list of checked items).
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;

namespace ControlLibrary
{
    /// <summary>
    /// A number box with up and down buttons.
    /// </summary>
    public class SpinnerControl : UserControl
    {
        /// <summary>
        /// The number; binds two-way by default.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(int), typeof(SpinnerControl),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((SpinnerControl)d).ShowValue()));

        private readonly TextBox text = new() { Text = "0", VerticalContentAlignment = VerticalAlignment.Center };

        /// <summary>
        /// The number.
        /// </summary>
        public int Value
        {
            get => (int)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// constructor
        /// </summary>
        public SpinnerControl()
        {
            Grid grid = new();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRowSpan(text, 2);
            grid.Children.Add(text);
            grid.Children.Add(Arrow("▲", 0, 1));
            grid.Children.Add(Arrow("▼", 1, -1));
            Content = grid;

            text.TextChanged += (s, e) => { if (int.TryParse(text.Text, out int n)) Value = n; };
        }

        /// <summary>
        /// An up or down button.
        /// </summary>
        private RepeatButton Arrow(string mark, int row, int step)
        {
            RepeatButton button = new() { Content = mark, FontSize = 7, Padding = new Thickness(3, 0, 3, 0) };
            Grid.SetColumn(button, 1);
            Grid.SetRow(button, row);
            button.Click += (s, e) => Value += step;
            return button;
        }

        /// <summary>
        /// Shows Value unless the text already reads as it.
        /// </summary>
        private void ShowValue()
        {
            if (!int.TryParse(text.Text, out int n) || n != Value) text.Text = Value.ToString();
        }

        /// <summary>
        /// Puts the caret into the number, selected.
        /// </summary>
        public new bool Focus()
        {
            text.SelectAll();
            return text.Focus();
        }
    }

    /// <summary>
    /// A text box that shows a grey hint while empty.
    /// </summary>
    public class TextBoxAssist : TextBox
    {
        private string watermark = string.Empty;

        /// <summary>
        /// The hint shown while the box is empty.
        /// </summary>
        public string Watermark
        {
            get => watermark;
            set { watermark = value; ShowWatermark(); }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public TextBoxAssist()
        {
            TextChanged += (s, e) => ShowWatermark();
        }

        /// <summary>
        /// Re-applies the theme colours.
        /// </summary>
        public void ChangeTheme()
        {
            Foreground = SystemColors.WindowTextBrush;
            ShowWatermark();
        }

        /// <summary>
        /// The hint as the background while empty, else the window colour.
        /// </summary>
        private void ShowWatermark()
        {
            if (!string.IsNullOrEmpty(Text) || string.IsNullOrEmpty(watermark))
            {
                Background = SystemColors.WindowBrush;
                return;
            }
            TextBlock hint = new() { Text = watermark, Foreground = SystemColors.GrayTextBrush, Margin = new Thickness(3, 0, 0, 0) };
            Background = new VisualBrush(hint) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Center };
        }
    }

    /// <summary>
    /// A list of items with a check box each.
    /// </summary>
    public class CheckedListBox : ListBox
    {
        /// <summary>
        /// Raised when the selection changes.
        /// </summary>
        public event EventHandler? SelectedItemChanged;

        /// <summary>
        /// constructor
        /// </summary>
        public CheckedListBox()
        {
            ItemTemplate = ItemLayout(false);
        }

        /// <summary>
        /// Shows each item's number in front of it.
        /// </summary>
        public void NumDispList()
        {
            ItemTemplate = ItemLayout(true);
        }

        /// <summary>
        /// A row: the number (when shown), the check box and the text.
        /// </summary>
        private static DataTemplate ItemLayout(bool number)
        {
            return (DataTemplate)XamlReader.Parse(
                "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'><StackPanel Orientation='Horizontal'>"
                + (number ? "<TextBlock Text='{Binding No}' MinWidth='24' Margin='0,0,4,0'/>" : "")
                + "<CheckBox IsChecked='{Binding IsChecked}' VerticalAlignment='Center' Margin='0,0,4,0'/>"
                + "<TextBlock Text='{Binding DisplayMember}'/></StackPanel></DataTemplate>");
        }

        /// <inheritdoc/>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Moves the selected item one place up.
        /// </summary>
        /// <returns>its new index, -1 when it cannot move</returns>
        public int MoveUp() => Move(-1);

        /// <summary>
        /// Moves the selected item one place down.
        /// </summary>
        /// <returns>its new index, -1 when it cannot move</returns>
        public int MoveDown() => Move(1);

        /// <summary>
        /// Moves the selected item and keeps it selected.
        /// </summary>
        private int Move(int step)
        {
            int from = SelectedIndex;
            int to = from + step;
            if (from < 0 || to < 0 || Items.Count <= to) return -1;

            object item = Items[from];
            Items.RemoveAt(from);
            Items.Insert(to, item);
            SelectedIndex = to;
            ScrollIntoView(item);
            return to;
        }

        /// <summary>
        /// Removes the selected item.
        /// </summary>
        /// <returns>its index, -1 when nothing was selected</returns>
        public int Delete()
        {
            int index = SelectedIndex;
            if (0 <= index) Items.RemoveAt(index);
            return index;
        }
    }

    /// <summary>
    /// An item of CheckedListBox.
    /// </summary>
    public class CheckedListBoxItem
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="display">the text</param>
        /// <param name="no">the number shown in front</param>
        /// <param name="isChecked">the check state</param>
        public CheckedListBoxItem(string display, string no, bool isChecked)
        {
            DisplayMember = display;
            No = no;
            IsChecked = isChecked;
        }

        /// <summary>
        /// The text.
        /// </summary>
        public string DisplayMember { get; set; }

        /// <summary>
        /// The number shown in front.
        /// </summary>
        public string No { get; }

        /// <summary>
        /// The check state.
        /// </summary>
        public bool IsChecked { get; set; }
    }
}
