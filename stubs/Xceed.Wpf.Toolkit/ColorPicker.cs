// Stand-in for the ColorPicker of Xceed's Extended WPF Toolkit, which the package registries here do not serve.
// Only what CharMapMe uses: the SelectedColor property and the SelectedColorChanged event;
// the user picks one of the named colours of System.Windows.Media.Colors.
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// This stub derives from ComboBox and shows the named colours as plain items, unlike the
    /// toolkit's ColorPicker, which derives from Control and opens a popup with a colour palette
    /// and a colour canvas. ComboBox members such as Items and SelectedItem can therefore be
    /// reached here, but not on the toolkit control.
    /// </summary>
    public class ColorPicker : ComboBox
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof(Color?), typeof(ColorPicker),
            new PropertyMetadata(null, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color?>), typeof(ColorPicker));

        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        public ColorPicker()
        {
            foreach (PropertyInfo property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                AddColorItem(property.Name, (Color)property.GetValue(null));
            }
        }

        private ComboBoxItem AddColorItem(string name, Color color)
        {
            var item = new ComboBoxItem { Content = name, Tag = color };
            Items.Add(item);
            return item;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            var item = SelectedItem as ComboBoxItem;
            if (item != null)
            {
                SelectedColor = (Color)item.Tag;
            }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            var newColor = (Color?)e.NewValue;
            var selected = picker.SelectedItem as ComboBoxItem;

            if (newColor == null)
            {
                picker.SelectedItem = null;
            }
            else if (selected == null || (Color)selected.Tag != newColor.Value)
            {
                // a colour that is not among the named ones gets its own item
                picker.SelectedItem = picker.Items.OfType<ComboBoxItem>().FirstOrDefault(i => (Color)i.Tag == newColor.Value)
                    ?? picker.AddColorItem(newColor.Value.ToString(), newColor.Value);
            }

            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color?>((Color?)e.OldValue, newColor, SelectedColorChangedEvent));
        }
    }
}
