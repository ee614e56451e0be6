// Replaces the maker's ControlLibrary: the colour picker and the colour data of the colour dialog.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace ControlLibrary
{
    /// <summary>
    /// Handler of ColorPickDlg.EventColorOK.
    /// </summary>
    public delegate void EventColorPickerHandler(object sender, EventColorPickerArgs e);

    /// <summary>
    /// The colour picked for an element.
    /// </summary>
    public class EventColorPickerArgs : EventArgs
    {
        /// <summary>
        /// The element the picker was targeted at.
        /// </summary>
        public FrameworkElement? element;

        /// <summary>
        /// The colour picked.
        /// </summary>
        public Color color;
    }

    /// <summary>
    /// A modeless colour picker: red, green and blue with a preview.
    /// </summary>
    public class ColorPickDlg : Window
    {
        /// <summary>
        /// Raised by OK with the target element and the colour.
        /// </summary>
        public event EventColorPickerHandler? EventColorOK;

        private FrameworkElement? target;
        private readonly Slider[] sliders = new Slider[3];
        private readonly Border preview = new() { Height = 32, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Margin = new Thickness(0, 6, 0, 6) };

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="owner">the owner window</param>
        public ColorPickDlg(Window owner)
        {
            Owner = owner;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            StackPanel panel = new() { Margin = new Thickness(10) };
            string[] names = { "R", "G", "B" };
            for (int i = 0; i < 3; i++)
            {
                sliders[i] = new Slider { Maximum = 255, Width = 200, IsSnapToTickEnabled = true, TickFrequency = 1 };
                sliders[i].ValueChanged += (s, e) => preview.Background = new SolidColorBrush(Picked);
                TextBlock value = new() { Width = 30, TextAlignment = TextAlignment.Right };
                value.SetBinding(TextBlock.TextProperty, new Binding("Value") { Source = sliders[i] });
                StackPanel row = new() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 2, 0, 2) };
                row.Children.Add(new TextBlock { Text = names[i], Width = 16 });
                row.Children.Add(sliders[i]);
                row.Children.Add(value);
                panel.Children.Add(row);
            }
            panel.Children.Add(preview);

            Button ok = new() { Content = "OK", Width = 80, Margin = new Thickness(4), IsDefault = true };
            ok.Click += (s, e) =>
            {
                EventColorOK?.Invoke(this, new EventColorPickerArgs { element = target, color = Picked });
                Close();
            };
            Button cancel = new() { Content = "Cancel", Width = 80, Margin = new Thickness(4), IsCancel = true };
            cancel.Click += (s, e) => Close();
            StackPanel buttons = new() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>
        /// The colour of the three sliders.
        /// </summary>
        private Color Picked => Color.FromRgb((byte)sliders[0].Value, (byte)sliders[1].Value, (byte)sliders[2].Value);

        /// <summary>
        /// Targets the picker at an element, with a title and a starting colour.
        /// </summary>
        public void setData(FrameworkElement element, string title, Color color)
        {
            target = element;
            Title = title.Replace("_", "");
            sliders[0].Value = color.R;
            sliders[1].Value = color.G;
            sliders[2].Value = color.B;
        }
    }

    /// <summary>
    /// A colour with its name.
    /// </summary>
    public class ColorData
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="color">the colour</param>
        /// <param name="name">its name; empty for the name from Colors, else its #AARRGGBB text</param>
        public ColorData(Color color, string name)
        {
            Code = color;
            Name = !string.IsNullOrEmpty(name) ? name
                 : typeof(Colors).GetProperties().FirstOrDefault(p => color == (Color)p.GetValue(null)!)?.Name ?? color.ToString();
        }

        /// <summary>
        /// The colour.
        /// </summary>
        public Color Code { get; }

        /// <summary>
        /// The colour's name or #AARRGGBB text.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Parses a colour name or # text.
        /// </summary>
        /// <returns>the colour, or the fallback for empty or bad text</returns>
        public static Color ConvertColor(string text, Color fallback)
        {
            if (string.IsNullOrEmpty(text)) return fallback;
            try
            {
                return (Color)ColorConverter.ConvertFromString(text);
            }
            catch (Exception)
            {
                return fallback;
            }
        }
    }
}
