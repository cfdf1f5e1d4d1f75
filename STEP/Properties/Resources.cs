// Placeholder for the program's resources: the green/red status art is missing, so each is a plain
// solid-colour bitmap made in code.
using System.Drawing;

namespace STEP.Properties
{
    internal static class Resources
    {
        internal static readonly Bitmap green = Plain(Color.LimeGreen);
        internal static readonly Bitmap red = Plain(Color.Red);

        private static Bitmap Plain(Color color)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(color);
            }
            return bitmap;
        }
    }
}
