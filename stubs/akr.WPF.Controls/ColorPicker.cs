// Stands in for the akr.WPF.Controls colour picker: a hex text box and a row of swatches.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace akr.WPF.Controls
{
    public class ColorPicker : UserControl
    {
        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color?>), typeof(ColorPicker));

        private static readonly Color[] Swatches =
        {
            Colors.White, Colors.Black, Colors.Red, Colors.Orange, Colors.Yellow,
            Colors.Green, Colors.Cyan, Color.FromRgb(0x19, 0x67, 0xFF), Colors.Purple, Colors.Gray
        };

        private readonly TextBox hexTextBox = new TextBox { Width = 90, Margin = new Thickness(0, 0, 4, 0) };
        private Color? selectedColor;

        public ColorPicker()
        {
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            hexTextBox.LostFocus += (s, e) => HexString = hexTextBox.Text;
            hexTextBox.KeyDown += (s, e) => { if (e.Key == Key.Enter) HexString = hexTextBox.Text; };
            panel.Children.Add(hexTextBox);
            foreach (Color color in Swatches)
            {
                Button swatch = new Button { Width = 18, Height = 18, Margin = new Thickness(1), Background = new SolidColorBrush(color) };
                swatch.Click += (s, e) => SelectColor(color);
                panel.Children.Add(swatch);
            }
            Content = panel;
            // The pages skip the one change that comes on page entry, so a colour is selected once shown.
            Loaded += (s, e) => { if (!selectedColor.HasValue) SelectColor(Colors.White); };
        }

        public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        public Color? SelectedColor
        {
            get { return selectedColor; }
            set { SelectColor(value); }
        }

        /// <summary>"#RRGGBB" or "#AARRGGBB"; setting it parses the colour and selects it.</summary>
        public string HexString
        {
            get { return selectedColor.HasValue ? selectedColor.Value.ToString() : ""; }
            set
            {
                try
                {
                    SelectColor((Color)ColorConverter.ConvertFromString(value));
                }
                catch (System.FormatException)
                {
                    hexTextBox.Text = HexString;
                }
            }
        }

        private void SelectColor(Color? color)
        {
            Color? old = selectedColor;
            selectedColor = color;
            hexTextBox.Text = HexString;
            if (old != color)
                RaiseEvent(new RoutedPropertyChangedEventArgs<Color?>(old, color, SelectedColorChangedEvent));
        }
    }
}
