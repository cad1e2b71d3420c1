/*
 * Exports the clicked character as a JPG file, encoding GetRendering's bitmap as one frame before
 * Save names the file after that character.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace CharMapMe.CharImageExport
{
    [Description("Export as JPG")]
    public class CharImageExportJpeg : CharImageExportBase {
        public override void Export(object sender) {
            var encoder = this.GetBitmapEncoder(sender);
            this.Save(encoder, "jpg");
        }

        private BitmapEncoder GetBitmapEncoder(object sender) {
            var bitmap = this.GetRendering(sender);

            // QualityLevel runs from 1 to 100, and 100 keeps the most detail.
            JpegBitmapEncoder encoder = new JpegBitmapEncoder { QualityLevel = 100 };
            encoder.Frames.Add(BitmapFrame.Create(bitmap));

            return encoder;
        }
    }
}
