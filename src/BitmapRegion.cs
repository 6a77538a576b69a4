/*
 * Clips a control to a bitmap's opaque pixels, those with alpha above zero. Each row is scanned
 * for runs of them, and each run is unioned into an initially empty region as a one-pixel-high
 * rectangle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace G70
{
    public class BitmapRegion
    {
        /// <summary>
        /// 按位图的不透明像素裁剪控件
        /// </summary>
        public static void CreateControlRegion(Control control, Bitmap bitmap)
        {
            Region region = new Region(Rectangle.Empty);
            for (int y = 0; y < bitmap.Height; y++)
            {
                int x = 0;
                while (x < bitmap.Width)
                {
                    while (x < bitmap.Width && bitmap.GetPixel(x, y).A == 0)
                    {
                        x++;
                    }
                    int start = x;
                    while (x < bitmap.Width && bitmap.GetPixel(x, y).A != 0)
                    {
                        x++;
                    }
                    // A row that ends in transparent pixels leaves x equal to start, so no empty
                    // rectangle is added.
                    if (x > start)
                    {
                        region.Union(new Rectangle(start, y, x - start, 1));
                    }
                }
            }
            control.Region = region;
        }
    }
}
