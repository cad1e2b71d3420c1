/*
 * Picks a background brush from three bound values: a base brush, a flag that turns coloured mode
 * on, and a ColoredBackgroundType mode. With the flag off, the base brush passes through
 * unchanged. With it on, the mode chooses the plain colour, its inverse, a two-stop gradient
 * between the colour and its inverse, or a texture brush from application resources. ColorHelper
 * supplies the inversion.
 */
using CharMapMe.Common;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CharMapMe
{
    public class BackgroundColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            
            object brush;

            // Expects values[0] to be a brush and values[1] a bool. When that bool is true,
            // values[2] must be a ColoredBackgroundType, because the unboxing casts fail on any
            // other type.
            if (!(bool)values[1])
            {
                brush = values[0] as Brush;
            }
            else
            {
                var colored = (ColoredBackgroundType)values[2];
                switch (colored)
                {
                    case ColoredBackgroundType.Solid:
                        brush = values[0] as SolidColorBrush;
                        break;
                    case ColoredBackgroundType.InvertSolid:
                        // Inverting needs the Color of a SolidColorBrush, so the solid and
                        // gradient branches assume values[0] is solid rather than any Brush.
                        brush = new SolidColorBrush(ColorHelper.InvertColor((values[0] as SolidColorBrush).Color));
                        break;
                    case ColoredBackgroundType.Gradient:
                        var originalColor = values[0] as SolidColorBrush;
                        // The brush's default start and end points are kept, so the gradient runs
                        // diagonally from the original colour at top-left to its inverse at
                        // bottom-right. InvertGradient swaps the two stops.
                        brush = new LinearGradientBrush
                        {
                            GradientStops =
                        {
                            new GradientStop(originalColor.Color,0 ),
                            new GradientStop(ColorHelper.InvertColor(originalColor.Color), 1)
                        }
                        };
                        break;
                    case ColoredBackgroundType.InvertGradient:
                        var originalColorInvert = values[0] as SolidColorBrush;
                        brush = new LinearGradientBrush
                        {
                            GradientStops =
                        {
                            new GradientStop(ColorHelper.InvertColor(originalColorInvert.Color),0 ),
                            new GradientStop(originalColorInvert.Color, 1)
                        }
                        };
                        break;
                    case ColoredBackgroundType.Texture1:
                        // Looked up by key in the application-wide resources; the as cast yields
                        // null if the entry is not a Brush.
                        brush = Application.Current.Resources["Texture1"] as Brush;
                        break;
                    case ColoredBackgroundType.Texture2:
                        brush = Application.Current.Resources["Texture2"] as Brush;
                        break;
                    default:
                        brush = values[0] as SolidColorBrush;
                        break;
                }
            }



            return brush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    public static class ColorHelper
    {
        /// <summary>
        /// Works in scRGB floats. Each colour channel is mirrored around 1 while alpha is kept, so
        /// ScR 0.2 becomes 0.8 and a half-transparent colour stays half-transparent.
        /// </summary>
        public static Color InvertColor(Color originalColor)
        {
            return new Color
            {
                ScR = 1.0f - originalColor.ScR,
                ScG = 1.0f - originalColor.ScG,
                ScB = 1.0f - originalColor.ScB,
                ScA = originalColor.ScA
            };
        }
    }
}
