using System.Drawing;
using System.IO;

namespace MelneBex.Properties
{
    /// <summary>
    /// 资源: the images of the connection lamp, PNG files under Properties\Images embedded in the
    /// assembly under their file names (see the csproj). Each is read once and the same Bitmap is
    /// returned after that. The images are blank placeholders of the right size.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap ant100;
        private static Bitmap ant80x80;
        private static Bitmap diodeBlack;

        internal static Bitmap Ant100
        {
            get { return ant100 ?? (ant100 = LoadBitmap("Ant100.png")); }
        }

        internal static Bitmap Ant80x80
        {
            get { return ant80x80 ?? (ant80x80 = LoadBitmap("Ant80x80.png")); }
        }

        internal static Bitmap diode_black
        {
            get { return diodeBlack ?? (diodeBlack = LoadBitmap("diode_black.png")); }
        }

        private static Bitmap LoadBitmap(string name)
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(name))
            using (Bitmap image = new Bitmap(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
