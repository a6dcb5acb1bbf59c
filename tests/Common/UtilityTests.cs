/*
 * Checks a set of utility helpers: required-file checks, reading public key tokens, config file
 * writes and reads, binary file writes and isolated number search. It also covers the English
 * fallbacks of chat texts and translation, tick-count time arithmetic, and greyscale conversion
 * with an image byte round trip. Tests that create files use a temporary or GUID-based name and
 * delete the file afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.GeoLocator;
using FenvaLio.SightMax.Utility;
using Xunit;

namespace SightMax.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void SupportFilesAreCheckedAndAssemblyKeyTokenRead()
        {
            string present = typeof(UtilityTests).Assembly.Location;
            // The test assembly's own path exists, so no exception is thrown. With missing paths,
            // all of them are listed in one message, each indented by three spaces.
            SupportFiles.CheckExistance(null, present);
            FileNotFoundException e = Assert.Throws<FileNotFoundException>(() => SupportFiles.CheckExistance(null, present, "/no/a", "/no/b"));
            Assert.Equal("The following required files are missing:\r\n\r\n   /no/a\r\n   /no/b", e.Message);
            // An unknown assembly name yields null rather than an exception.
            Assert.Null(SupportFiles.GetPublicKey("No.Such.Assembly"));
        }

        [Fact]
        public void PublicKeyTokenKeepsLeadingZeroDigits()
        {
            // Mono's own assemblies carry a token whose first byte is below 0x10.
            Assembly.Load("Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
            // Each byte becomes two hex digits, so a first byte below 0x10 keeps its leading zero.
            Assert.Equal("0738eb9f132ed756", SupportFiles.GetPublicKey("Mono.Security"));
        }

        [Fact]
        public void ConfigFileIsWrittenAndRead()
        {
            // A GUID in the name keeps concurrent runs from sharing one file. The file lands in
            // the base directory, which is where the cleanup deletes it.
            string name = "sm-" + Guid.NewGuid() + ".xml";
            try
            {
                ConfigFile.WriteToConfig(name, "Port", "81");
                ConfigFile.WriteToConfig(name, "Host", "h");
                // Writing an existing key replaces its value, so Port reads back 82 and not 81.
                ConfigFile.WriteToConfig(name, "Port", "82");
                Assert.True(ConfigFile.ConfigFileExists(name, true));
                Assert.Equal("82", ConfigFile.ReadFromConfig(name, "Port"));
                Assert.Equal("h", ConfigFile.ReadFromConfig(name, "Host"));
                // A key that is absent returns the default passed in.
                Assert.Equal("def", ConfigFile.ReadFromConfig(name, "Missing", "def"));
            }
            finally
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + name);
            }
        }

        [Fact]
        public void BinaryDataIsWrittenToAFile()
        {
            string path = Path.GetTempFileName();
            FileIO.WriteBinaryDataToFile(path, false, new byte[] { 1, 2, 3 });
            // With false as the second argument, the second write replaces the three bytes instead
            // of appending to them.
            FileIO.WriteBinaryDataToFile(path, false, new byte[] { 9 });
            Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(path));
            File.Delete(path);
        }

        [Fact]
        public void IsolatedNumberIsFound()
        {
            // With bounds 4 and 4, "4111" counts because it stands alone as exactly four digits.
            // The second string holds only five-digit runs, so 4111 inside them does not match. A
            // first bound larger than the second throws ApplicationException.
            Assert.True(Numeric.FindIsolatedNumeric("41112 or 4111", 4, 4));
            Assert.False(Numeric.FindIsolatedNumeric("x14111 41112", 4, 4));
            Assert.Throws<ApplicationException>(() => Numeric.FindIsolatedNumeric("1", 10, 1));
        }

        [Fact]
        public void ChatTextsFallBackToEnglishWhenTheSiteCannotBeReached()
        {
            InternationalOp op = new InternationalOp();
            // Port 9 on loopback is an address where no site is expected to answer, so the texts
            // fall back to their English defaults.
            op.Init("http://127.0.0.1:9/SightMaxWebService.svc/");
            Assert.Equal("Welcome to", op.BegWelcomeMess);
            Assert.Equal("has left the chat.", op.LeftChat);
        }

        [Fact]
        public void TranslationIsNotRequestedForPairsItCannotTranslate()
        {
            // An identical language pair and an unsupported pair both give an empty string.
            Assert.Equal("", HelperUtility.TranslatedSegment(SegmentTranslatedType.en, SegmentTranslatedType.en, "hi"));
            Assert.Equal("", HelperUtility.TranslatedSegment(SegmentTranslatedType.de, SegmentTranslatedType.it, "hallo"));
        }

        [Fact]
        public void TimeHelpersMeasureElapsedTicks()
        {
            PointInTime now = PointInTime.TickCount;
            // Subtracting a TimeSpan from a PointInTime and then subtracting the two points must
            // give exactly the same five seconds back.
            Assert.Equal(TimeSpan.FromSeconds(5), now - (now - TimeSpan.FromSeconds(5)));
            // 17:45:01 maps to midnight of the same day, so the time of day is dropped rather than
            // rounded up to the next day.
            Assert.Equal(new DateTime(2024, 3, 5), SmartFormatDate.RoundToDay(new DateTime(2024, 3, 5, 17, 45, 1)));
        }

        [Fact]
        public void ElapsedTimeAcrossTheTickCountWrapIsExact()
        {
            PointInTime now = PointInTime.TickCount;
            // Going back 1000 ms more than the system has run puts the earlier point before tick
            // zero, and the difference must still be exact.
            TimeSpan back = TimeSpan.FromMilliseconds(now.MillisecondsSystemHasRun + 1000.0);
            Assert.Equal(back, now - (now - back));
        }

        [Fact]
        public void ImagesAreGreyedAndConvertedToBytes()
        {
            Bitmap bitmap = new Bitmap(1, 1);
            bitmap.SetPixel(0, 0, Color.FromArgb(255, 0, 0));
            Bitmap grey = FenvaLio.SightMax.Resources.ConvertToGrayscale(bitmap);
            // Pure red becomes 76 on every channel, which matches 0.299 × 255 ≈ 76, the usual luma
            // weight for red.
            Assert.Equal(Color.FromArgb(76, 76, 76).ToArgb(), grey.GetPixel(0, 0).ToArgb());

            MemoryStream png = new MemoryStream();
            grey.Save(png, ImageFormat.Png);
            // Image to bytes to image twice must keep the pixel value.
            Image again = ImageSelector.BytesToImage(ImageSelector.ImageToBytes(ImageSelector.BytesToImage(png.ToArray())));
            Assert.Equal(grey.GetPixel(0, 0), ((Bitmap)again).GetPixel(0, 0));
        }
    }
}
