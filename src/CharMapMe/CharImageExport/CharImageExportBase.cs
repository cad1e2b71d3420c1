/*
 * Turns the element a context menu was opened on into a bitmap and saves it through a file dialog,
 * in the format a subclass encodes. A subclass's Export calls GetRendering first, because it also
 * takes CharElement from the clicked menu item. It then calls Save, whose suggested file name
 * reads FontName and CharElement.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using CharMapMe.Common;
using CharMapMe.PluginsInterfaces;
using Microsoft.Win32;

namespace CharMapMe.CharImageExport {
    public abstract class CharImageExportBase : ICharImageExport {
        public CharElement CharElement { get; set; }
        public string FontName { get; set; }

        public virtual void Export(object sender) { }

        /// <summary>
        /// Spaces are dropped from the font name, so "Segoe UI" with hex code 0x41 suggests
        /// Char_SegoeUI_0x41.
        /// </summary>
        protected void Save(BitmapEncoder encoder, string extension) {
            var saveFileDialog = new SaveFileDialog {
                AddExtension = true,
                CheckFileExists = false,
                CheckPathExists = true,
                CreatePrompt = false,
                DefaultExt = extension,
                FileName = "Char_" + FontName.Replace(" ", String.Empty) + "_" + CharElement.HexCode,
                Filter = extension.ToUpper() + " Files|*." + extension,
                Title = "Export character in " + extension.ToUpper() + " format"
            };

            // A cancelled dialog returns false or null, so nothing is written.
            if (saveFileDialog.ShowDialog() == true) {
                using (var stream = File.Create(saveFileDialog.FileName)) {
                    encoder.Save(stream);
                }
            }
        }

        protected RenderTargetBitmap GetRendering(object sender) {
            var border = this.GetBorderFromContextMenu(sender);

            // The size is truncated to whole pixels at 96 DPI, so a 48.7-unit square renders as 48
            // by 48 pixels.
            var bitmap = new RenderTargetBitmap((int)border.RenderSize.Width,
                                                (int)border.RenderSize.Height, 96, 96, System.Windows.Media.PixelFormats.Default);
            bitmap.Render(border);
            return bitmap;
        }

        private Border GetBorderFromContextMenu(object sender) {
            Border border = null;
            try {
                var menuItem = sender as MenuItem;
                this.CharElement = menuItem.DataContext as CharElement ?? this.CharElement;

                // Walks from the item to its parent item, then the ContextMenu, its Popup and the
                // Popup's PlacementTarget; a break anywhere in the chain leaves border null.
                border = (((menuItem.Parent as MenuItem)
                                .Parent as ContextMenu)
                                    .Parent as Popup)
                                        .PlacementTarget as Border;
            }
            catch (Exception) {}

            return border;
        }
    }
}
