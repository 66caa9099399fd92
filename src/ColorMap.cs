/*
 * Builds a 1270-entry colour lookup table once, in the static constructor, together with a
 * matching 1-pixel-wide, 1278-pixel-tall bitmap used as the displayed scale. Five ramps of 254
 * steps each change one RGB channel, while the other two channels keep the values the previous
 * loop left. The bitmap is filled from its bottom row upward, with two black pixels between
 * consecutive ramps; these give the 8 extra rows (1270 + 8 = 1278). GetColor reads the table by
 * index.
 */
using System.Drawing;

namespace Geoids
{
    public static class ColorMap
    {
        private struct RGB
        {
            public int R;
            public int G;
            public int B;
        }

        public const int NBCOLORS = 1270;
        private static RGB[] lut;
        private static Bitmap pictureScale;

        static ColorMap()
        {
            pictureScale = new Bitmap(1, 1278);
            Color c = new Color();
            int y = 1277;

            lut = new RGB[NBCOLORS];

            int i = 0;
            // The ramps start at red 255, green 1 and blue 255. Each loop stops one short of its
            // end value and leaves its variable one step further, so after the first loop r is 1,
            // and that value carries into the next ramp.
            int r = 255, v = 1, b = 255;

            for (r = 255; r > 1; r--)
            {
                lut[i].R = r;
                lut[i].G = v;
                lut[i].B = b;
                i++;
                c = Color.FromArgb(r, v, b);
                pictureScale.SetPixel(0, y, c); y--;
            }

            c = Color.FromArgb(0, 0, 0); //black
            pictureScale.SetPixel(0, y, c); y--;
            pictureScale.SetPixel(0, y, c); y--;

            for (v = 1; v < 255; v++)
            {
                lut[i].R = r;
                lut[i].G = v;
                lut[i].B = b;
                i++;
                c = Color.FromArgb(r, v, b);
                pictureScale.SetPixel(0, y, c); y--;
            }

            c = Color.FromArgb(0, 0, 0);//black
            pictureScale.SetPixel(0, y, c); y--;
            pictureScale.SetPixel(0, y, c); y--;

            for (b = 255; b > 1; b--)
            {
                lut[i].R = r;
                lut[i].G = v;
                lut[i].B = b;
                i++;
                c = Color.FromArgb(r, v, b);
                pictureScale.SetPixel(0, y, c); y--;
            }

            c = Color.FromArgb(0, 0, 0);//black
            pictureScale.SetPixel(0, y, c); y--;
            pictureScale.SetPixel(0, y, c); y--;

            for (r = 1; r < 255; r++)
            {
                lut[i].R = r;
                lut[i].G = v;
                lut[i].B = b;
                i++;
                c = Color.FromArgb(r, v, b);
                pictureScale.SetPixel(0, y, c); y--;
            }

            c = Color.FromArgb(0, 0, 0);//black
            pictureScale.SetPixel(0, y, c); y--;
            pictureScale.SetPixel(0, y, c); y--;

            for (v = 255; v > 1; v--)
            {
                lut[i].R = r;
                lut[i].G = v;
                lut[i].B = b;
                i++;
                c = Color.FromArgb(r, v, b);
                pictureScale.SetPixel(0, y, c); y--;
            }
        }

        public static Bitmap PictureScale
        {
            get { return pictureScale; }
            set { pictureScale = value; }
        }

        /// <summary>
        /// Nothing clamps the index: a value outside 0 to NBCOLORS - 1 makes the array access
        /// throw.
        /// </summary>
        public static Color GetColor(int index)
        {
            return Color.FromArgb(lut[index].R, lut[index].G, lut[index].B);
        }
    }
}
