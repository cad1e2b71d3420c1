/*
 * Exports the clicked character as a BMP file by wrapping GetRendering's bitmap as the one frame
 * of a BmpBitmapEncoder; rendering comes before Save because it sets the CharElement used for the
 * file name.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace CharMapMe.CharImageExport {
    [Description("Export as BMP")]
    public class CharImageExportBmp : CharImageExportBase {
        public override void Export(object sender) {
            var encoder = this.GetBitmapEncoder(sender);
            this.Save(encoder, "bmp");
        }

        private BitmapEncoder GetBitmapEncoder(object sender) {
            var bitmap = this.GetRendering(sender);

            BmpBitmapEncoder encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));

            return encoder;
        }
    }
}
