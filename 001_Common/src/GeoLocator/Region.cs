/*
 * Plain holder for a country code, country name and region string, filled by the constructor and
 * read through the accessor methods or the internal fields.
 */
using System;


namespace FenvaLio.SightMax.GeoLocator
{
    internal class Region
    {

        internal String countryCode;
        internal String countryName;
        internal String region;

        /// <summary>
        /// Leaves all three fields null.
        /// </summary>
        internal Region() { }

        internal Region(String countryCode, String countryName, String region)
        {
            this.countryCode = countryCode;
            this.countryName = countryName;
            this.region = region;
        }

        internal String getcountryCode()
        {
            return countryCode;
        }


        internal String getcountryName()
        {
            return countryName;
        }


        internal String getregion()
        {
            return region;
        }

    }
}
