using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Xunit;

// MediaFolder's extension lists and the reduce option are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenteTro.Tests
{
    /// <summary>
    /// A folder under the temporary folder, deleted with everything in it at the end of a test.
    /// </summary>
    internal class TestFolder : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public TestFolder()
        {
            Directory.CreateDirectory(Root);
        }

        public string Dir(string relativePath)
        {
            return Directory.CreateDirectory(Path.Combine(Root, relativePath)).FullName;
        }

        /// <summary>
        /// Draws a small JPEG at relativePath and returns its full path.
        /// </summary>
        public string Image(string relativePath)
        {
            string path = Path.Combine(Root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bitmap = new Bitmap(40, 20))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(Color.Teal);
                bitmap.Save(path, ImageFormat.Jpeg);
            }
            // A whole second, which Mono copies onto a thumb exactly; it keeps finer times only
            // to the microsecond.
            File.SetLastWriteTime(path, new DateTime(2026, 1, 1, 12, 0, 0));
            return path;
        }

        public static void WaitUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < end)
                Thread.Sleep(20);
            Assert.True(condition());
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
