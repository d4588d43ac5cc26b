using System;
using System.IO;
using System.Xml;
using Xunit;

namespace FenteTro.Tests
{
    public class ThumbManagerTests : IDisposable
    {
        private TestFolder _disk = new TestFolder();
        private ThumbManager _thumbs = new ThumbManager();
        private string _image;

        public ThumbManagerTests()
        {
            _thumbs._DBPath = Path.Combine(_disk.Root, "Thumb DB");
            _image = _disk.Image("Pictures/a.jpg");
        }

        public void Dispose()
        {
            _disk.Dispose();
        }

        [Fact]
        public void GetThumbCountsTheThumbOnceAndNotAsWaiting()
        {
            ThumbManager.ThumbStatus status;
            string thumb = _thumbs.GetThumb(_image, false, out status);

            Assert.Equal(ThumbManager.ThumbStatus.Created, status);
            Assert.Equal(0, _thumbs._Counter1.Waiting);
            Assert.Equal(0, _thumbs._Counter2.Waiting);
            Assert.Equal(1, _thumbs._Counter1.Created);
            Assert.Equal(1, _thumbs._Counter1.Attempted);
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(thumb))
                Assert.Equal(new System.Drawing.Size(100, 100), image.Size);

            Assert.Equal(thumb, _thumbs.GetThumb(_image, false, out status));
            Assert.Equal(ThumbManager.ThumbStatus.Retrieved, status);
        }

        [Fact]
        public void ExistingThumbStatusesFollowTheOrderOfChecks()
        {
            ThumbManager.ThumbStatus status;
            Assert.Equal(_image, _thumbs.GetExistingThumb(_image, true, out status));
            Assert.Equal(ThumbManager.ThumbStatus.Original, status);

            string missing = Path.Combine(_disk.Root, "missing.jpg");
            Assert.Equal(missing, _thumbs.GetExistingThumb(missing, true, out status));
            Assert.Equal(ThumbManager.ThumbStatus.Original_Missing, status);

            string thumb = _thumbs.CreateThumb(_image, out status);
            Assert.Equal(thumb, _thumbs.GetExistingThumb(thumb, false, out status));
            Assert.Equal(ThumbManager.ThumbStatus.DB_File, status);

            File.SetLastWriteTime(_image, new DateTime(2026, 2, 1));
            _thumbs.GetExistingThumb(_image, false, out status);
            Assert.Equal(ThumbManager.ThumbStatus.Waiting, status);
            _thumbs.CreateThumb(_image, out status);
            Assert.Equal(ThumbManager.ThumbStatus.Refreshed, status);
        }

        [Fact]
        public void ExportedSettingsReadBackWhateverTheDataFolderIsCalled()
        {
            _thumbs._DBPath = Path.Combine(_disk.Root, "Tom & Jerry <Thumbs>");
            _thumbs._width = 80;
            ThumbManager imported = new ThumbManager();
            imported.ImportXML(new XmlTextReader(new StringReader(_thumbs.ExportXML())));
            Assert.Equal(80, imported._width);
        }

        [Fact]
        public void ImportKeepsCurrentValuesOutOfRangeAndThosePastAFault()
        {
            _thumbs.ImportXML(new XmlTextReader(new StringReader(
                "<ThumbManager><_BG_R>300</_BG_R><_BG_G>10</_BG_G><_BG_B>-1</_BG_B><_width>-5</_width><_height>0</_height><_DBPath>x</_DBPath></ThumbManager>")));
            Assert.Equal(new[] { 255, 10, 255, 100, 0 }, new[] { _thumbs._BG_R, _thumbs._BG_G, _thumbs._BG_B, _thumbs._width, _thumbs._height });

            Assert.ThrowsAny<XmlException>(() => _thumbs.ImportXML(new XmlTextReader(new StringReader(
                "<ThumbManager><_BG_R>1</_BG_R><_BG_G>2</_BG_G><_width>50</_width></ThumbManager>"))));
            Assert.Equal(new[] { 1, 2, 255, 100, 0 }, new[] { _thumbs._BG_R, _thumbs._BG_G, _thumbs._BG_B, _thumbs._width, _thumbs._height });
        }
    }
}
