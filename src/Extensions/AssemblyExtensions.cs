/*
 * Loads a bitmap embedded as a manifest resource of the given assembly. When no resource matches
 * or the stream cannot be turned into an image, it logs the error and returns null.
 */
using NLog;
using System;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.Linq;

namespace CaltaRia.Extensions
{
    public static class AssemblyExtensions
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public static BitmapImage GetImageFromResources(this Assembly assembly, string imageName)
        {
            imageName.ThrowIfNullOrWhiteSpace(nameof(imageName));

            // Matching is by substring, so the first resource name that contains imageName wins;
            // for example "logo.png" would match "CaltaRia.Resources.logo.png".
            string resourceName = assembly.GetManifestResourceNames()
            .FirstOrDefault(x => x.Contains(imageName));

            if (string.IsNullOrWhiteSpace(resourceName))
            {
                logger.Error($"Unable to find resource {imageName}");
                return null;
            }
            try
            {
                return assembly.GetManifestResourceStream(resourceName).GetBitmapImage();
            }
            catch (Exception e)
            {
                logger.Error(e, "Unable to get bitmap image from the assembly resource.");
                return null;
            }
        }
    }
}
