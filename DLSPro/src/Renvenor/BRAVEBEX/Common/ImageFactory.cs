using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Renvenor.BRAVEBEX.Common
{
    /// <summary>
    /// The program's images and icons by their dotted names (e.g. "Generic.Tool.png"): a manifest
    /// resource of that name in any loaded assembly, else the placeholder art (an empty square).
    /// </summary>
    public static class ImageFactory
    {
        private static Icon mainFormIcon;

        /// <summary>
        /// The icon that every window of the program shows.
        /// </summary>
        public static Icon MainFormIcon
        {
            get { return mainFormIcon ?? (mainFormIcon = GetImageAsIcon("Generic.application.ico")); }
            set { mainFormIcon = value; }
        }

        public static Image getImage(string name)
        {
            return getImage(name, -1, -1);
        }

        /// <summary>
        /// The named image at the size given; -1, -1 keeps its own size.
        /// </summary>
        public static Image getImage(string name, int width, int height)
        {
            using (Stream stream = FindResource(name) ?? Placeholder("png"))
            using (Image image = Image.FromStream(stream))
            {
                return width > 0 && height > 0 ? new Bitmap(image, width, height) : new Bitmap(image);
            }
        }

        public static Icon GetImageAsIcon(string name)
        {
            using (Stream stream = (name.EndsWith(".ico", StringComparison.OrdinalIgnoreCase) ? FindResource(name) : null) ?? Placeholder("ico"))
            {
                return new Icon(stream);
            }
        }

        /// <summary>
        /// An image list of the named images, in their order, at the size and colour depth given.
        /// </summary>
        public static ImageList buildImageList(string[] names, int width, int height, ColorDepth depth)
        {
            ImageList list = new ImageList();
            list.ColorDepth = depth;
            list.ImageSize = new Size(width, height);
            foreach (string name in names)
            {
                list.Images.Add(getImage(name, width, height));
            }
            return list;
        }

        private static Stream FindResource(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Stream stream = assembly.IsDynamic ? null : assembly.GetManifestResourceStream(name);
                if (stream != null)
                {
                    return stream;
                }
            }
            return null;
        }

        private static Stream Placeholder(string extension)
        {
            return typeof(ImageFactory).Assembly.GetManifestResourceStream("Renvenor.BRAVEBEX.Common.Placeholder." + extension);
        }
    }
}
