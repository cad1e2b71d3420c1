/*
 * Exports the clicked character as a lossless PNG file: GetRendering's bitmap becomes the single
 * frame of a PngBitmapEncoder, and rendering must come before Save because it sets the CharElement
 * the file name uses.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace CharMapMe.CharImageExport
{
    [Description("Export as PNG")]
    public class CharImageExportPng : CharImageExportBase {
        public override void Export(object sender) {
            var encoder = this.GetBitmapEncoder(sender);
            this.Save(encoder, "png");
        }

        private BitmapEncoder GetBitmapEncoder(object sender) {
            var bitmap = this.GetRendering(sender);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));

            return encoder;
        }
    }
}
