/*
 * Tests for reading licences and for licence state, covering both the License class with its two
 * readers and the legacy SightMaxLicense with its modes. They check that a file whose MD5 check
 * fails is refused, and the wording of LicenseInfo and ReasonForTimeout. They also check demo and
 * grace timeouts, mode changes driven by grace and expiry dates, and the MD5 helpers used for
 * machine fingerprints and passwords. Each fact builds its own objects, and the one temporary file
 * is deleted in a finally block.
 */
using System;
using System.Collections;
using System.IO;
using FenvaLio.SightMax;
using FenvaLio.SightMax.License;
using FenvaLio.SightMax.Utility;
using Xunit;
using License = FenvaLio.SightMax.License.License;

namespace SightMax.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void LicenceWhoseMd5TrailerIsWrongIsRefused()
        {
            // The fixed seed gives the same 64 bytes on every run, and the test expects those
            // bytes to fail the MD5 trailer check.
            byte[] data = new byte[64];
            new Random(5).NextBytes(data);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lic");
            File.WriteAllBytes(path, data);
            try
            {
                Guid id; int version, sites, ops; ArrayList macs; bool expiring, branding; DateTime expiry;
                // LicenseFileReader reports the failure as a LicenseException of type
                // InvalidLicenseFile. CreateLicenseFromData throws the specific MD5 exception.
                // ReadLicenseFile does not throw; it returns a result that carries the exception,
                // and for a missing file that exception is FileNotFoundException.
                LicenseException e = Assert.Throws<LicenseException>(() =>
                    LicenseFileReader.Read(path, out id, out version, out macs, out expiring, out expiry, out sites, out ops, out branding));
                Assert.Equal(LicenseException.LicenseExceptionType.InvalidLicenseFile, e.ExceptionType);

                SightMaxLicenseReader reader = new SightMaxLicenseReader();
                Assert.Throws<LicenseFileMD5ValidationException>(() => reader.CreateLicenseFromData(data));
                Assert.IsType<LicenseFileMD5ValidationException>(reader.ReadLicenseFile(path).LicenseException);
                Assert.IsType<FileNotFoundException>(reader.ReadLicenseFile(path + ".missing").LicenseException);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LicenceStateDescribesLimitsAndTimeout()
        {
            // The seventh argument is the site limit and the eighth is the operator limit.
            // int.MaxValue for either limit is shown as "Unlimited", as the next License shows for
            // sites.
            License full = new License(Guid.NewGuid(), 1, false, DateTime.MinValue, false, DateTime.MinValue, 5, int.MaxValue, false);
            Assert.Equal("License mode: Fully licensed.\r\nLimits: Unlimited operators, 5 web sites.", full.LicenseInfo);
            Assert.Null(full.ReasonForTimeout);

            License expiring = new License(Guid.NewGuid(), 1, true, DateTime.UtcNow.AddDays(10), false, DateTime.MinValue, int.MaxValue, 3, false);
            Assert.StartsWith("License mode: Expiring license\r\nTime remaining: 10 days.", expiring.LicenseInfo);
            Assert.EndsWith("Limits: 3 operators, unlimited web sites.", expiring.LicenseInfo);
            Assert.False(expiring.TimedOut);

            // A demo licence whose end is one day past is timed out, with the demo reason.
            License demo = new License(DateTime.UtcNow.AddDays(-1));
            Assert.True(demo.TimedOut);
            Assert.Equal("The demo period has expired.", demo.ReasonForTimeout);

            // A demo end 60 days ahead is refused at construction as too far away.
            LicenseException tooLong = Assert.Throws<LicenseException>(() => new License(DateTime.UtcNow.AddDays(60)));
            Assert.Equal(LicenseException.LicenseExceptionType.TimeTillLicenseExpiresTooGreat, tooLong.ExceptionType);
        }

        [Fact]
        public void ExpiredGracePeriodIsReportedAsSuch()
        {
            // The grace flag is set and the grace date is one day past. The licence is timed out
            // for that reason even though it is not an expiring licence.
            License grace = new License(Guid.NewGuid(), 1, false, DateTime.MinValue, true, DateTime.UtcNow.AddDays(-1), 5, 5, false);
            Assert.True(grace.TimedOut);
            Assert.Equal("The license failed to validate against the server and the grace period has expired.", grace.ReasonForTimeout);
        }

        [Fact]
        public void LegacyLicenceModeFollowsGraceAndExpiryDates()
        {
            DateTime now = DateTime.UtcNow;
            SightMaxLicense lic = new SightMaxLicense();
            lic.Mode = SightMaxLicenseMode.SiteLimit;
            // Setting a grace date turns SiteLimit into SiteLimitInGrace. Setting an expiry turns
            // it into SiteLimitExpiringLic, and Timeout then becomes the expiry date. Clearing the
            // expiry brings the mode back to plain SiteLimit, not to the grace mode.
            lic.SetGraceExpiration(true, now.AddDays(10), true);
            Assert.Equal(SightMaxLicenseMode.SiteLimitInGrace, lic.Mode);
            lic.SetLicenseExpiration(true, now.AddDays(5), true);
            Assert.Equal(SightMaxLicenseMode.SiteLimitExpiringLic, lic.Mode);
            Assert.Equal(now.AddDays(5), lic.Timeout);
            Assert.False(lic.AllowUnlimitedSites);
            Assert.Equal("Expiring License", lic.GetValidatedModeString());
            lic.SetLicenseExpiration(false, now, true);
            Assert.Equal(SightMaxLicenseMode.SiteLimit, lic.Mode);

            // A new SightMaxLicense whose mode has not been set refuses a grace date.
            Assert.Throws<ModeErrorException>(() => new SightMaxLicense().SetGraceExpiration(true, now, true));
        }

        [Fact]
        public void MachineFingerprintIsTheMd5OfTheMacBytes()
        {
            // Colon and dash separators, in either letter case, give the same digest as the six
            // raw bytes. A string without separators throws.
            byte[] expected = Encryption.Encrypt(new byte[] { 0x00, 0x1a, 0x2b, 0x3c, 0x4d, 0x5e });
            Assert.Equal(expected, Hardware.CreateMD5HashFromMacAddress("00:1A:2B:3C:4D:5E"));
            Assert.Equal(expected, Hardware.CreateMD5HashFromMacAddress("00-1a-2b-3c-4d-5e"));
            Assert.Equal(expected, SightMaxLicense.CreateMD5HashFromMacAddress("00-1A-2B-3C-4D-5E"));
            Assert.Throws<ApplicationException>(() => Hardware.CreateMD5HashFromMacAddress("001A2B3C4D5E"));
        }

        [Fact]
        public void PasswordIsHashedWithMd5()
        {
            // Encrypt of a string is checked against a fixed digest. Encrypt(bytes, 2, 8) hashes
            // only the 8 bytes from offset 2, which are "password" within "xxpassword".
            Assert.Equal("5F-4D-CC-3B-5A-A7-65-D6-1D-83-27-DE-B8-82-CF-99", BitConverter.ToString(Encryption.Encrypt("password")));
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes("xxpassword");
            Assert.True(Encryption.CompareByteArrays(Encryption.Encrypt("password"), Encryption.Encrypt(bytes, 2, 8)));
        }
    }
}
