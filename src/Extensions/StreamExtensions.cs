using System.IO;
using System.Windows.Media.Imaging;

namespace CaltaRia.Extensions
{
    /// <summary>
    /// Extension methods for the Stream class.
    /// </summary>
    public static class StreamExtensions
    {
        /// <summary>
        /// Creates a BitmapImage from a Stream.
        /// </summary>
        /// <param name="stream">The stream to convert.</param>
        /// <returns>A BitmapImage representing the stream data.</returns>
        public static BitmapImage GetBitmapImage(this Stream stream)
        {
            // Disposes the caller's stream; OnLoad below reads all bytes during EndInit, so the
            // image outlives the stream.
            using(stream)
            {
                // Rewinds so a stream that was just written to decodes from its first byte.
                stream.Position = 0;
                var image = new BitmapImage();
                image.BeginInit();
                try
                {
                    image.StreamSource = stream;
                    image.CacheOption = BitmapCacheOption.OnLoad;
                }
                finally
                {
                    // EndInit and Freeze run even if setting the source throws, so the image is
                    // never left mid-initialisation; a frozen image can cross threads.
                    image.EndInit();
                    image.Freeze();
                }

                return image;
            }
        }
    }
}
