/*
 * Renders a title strip into a bitmap when the form loads, saves it as a BMP file and then closes
 * the form, so callers must set the public fields before showing it. The background is filled
 * first, then each non-null image is drawn left to right in a fixed order, and the title text
 * starts where the last image ended.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Venus.Views
{
    /// <summary>
    /// グラフタイルのタイトル部分(背景色・アイコン・タイトル・付加アイコン)を画像ファイルに書き出すダイアログ
    /// </summary>
    public class TitleMake : Form
    {
        /// <summary>
        /// Pixel size of the saved image; values below 1 are raised to 1 when the bitmap is
        /// created.
        /// </summary>
        public int titleWidth;
        public int titleHeight;
        public string titlefilePath;
        public Color titleBacColor;
        public Image iconImage;
        public string title;
        public Image imageAdd1;
        public Image imageAdd2;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Math.Max(1, …) keeps a zero or negative size from making the Bitmap constructor
            // throw.
            using (var bmp = new Bitmap(Math.Max(1, this.titleWidth), Math.Max(1, this.titleHeight)))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(this.titleBacColor);
                float x = 0;
                foreach (var image in new[] { this.iconImage, this.imageAdd1, this.imageAdd2 })
                {
                    if (image != null)
                    {
                        // Centres each image vertically: a 32-pixel strip and a 16-pixel image
                        // give y = 8, and a taller image gets a negative y and is clipped.
                        g.DrawImage(image, x, (bmp.Height - image.Height) / 2f);
                        x += image.Width;
                    }
                }
                g.DrawString(this.title, this.Font, Brushes.Black, x, (bmp.Height - this.Font.Height) / 2f);
                // Creates the target folder before saving; GetFullPath turns a relative path into
                // an absolute one so GetDirectoryName has a folder to return.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(this.titlefilePath)));
                bmp.Save(this.titlefilePath, ImageFormat.Bmp);
            }
            // The form closes right after the file is written, so the dialog never waits for user
            // input.
            this.Close();
        }
    }
}
