// Stand-in for MaxMind's legacy GeoIP C# API (LookupService, Location), which is not available here.
// It opens the named database file (throwing when it is absent, as the real one does) and finds no record.
using System.IO;

namespace FenvaLio.SightMax.GeoLocator
{
    public class LookupService
    {
        public const int GEOIP_STANDARD = 0;

        public LookupService(string databaseFile, int options)
        {
            File.OpenRead(databaseFile).Dispose();
        }

        public Location getLocation(string ipAddress)
        {
            return null;
        }

        public string getOrg(string ipAddress)
        {
            return null;
        }
    }

    public class Location
    {
        public string countryName;
        public string city;
        public string region;
        public string postalCode;
        public int area_code;
        public double latitude;
        public double longitude;
    }
}
