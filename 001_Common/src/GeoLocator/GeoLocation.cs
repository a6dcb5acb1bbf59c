/*
 * Looks up where an IP address is located by reading three lookup databases (city, organization
 * and ISP), which must sit in the application's base directory. The result is exposed as read-only
 * data contract properties. All the work happens in the constructor. Any failure is written to
 * trace output, and whatever fields were not yet filled stay at their defaults, so callers get a
 * partly or wholly empty object rather than an exception.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using nn=FenvaLio.SightMax.GeoLocator;

namespace FenvaLio.SightMax.GeoLocator
{
    [DataContract(Namespace = "FenvaLio.SightMax.GeoLocator")]
    [Serializable]
    public class GeoLocation : IExtensibleDataObject
    {
        #region Declarations

        private string m_Country = null;
        private string m_Region = null;
        private string m_City = null;
        private string m_ISP = null;
        private string m_Organization = null;
        private string m_ZipCode = null;
        /// <summary>
        /// These defaults of null and 0 are what callers see when a lookup fails or finds nothing;
        /// latitude and longitude default to 0 as well.
        /// </summary>
        private int m_AreaCode = 0;
        private double m_Longitude;
        private double m_Latitude;
        
        #endregion

        #region Constructors

        public GeoLocation(String ipAddress)
        {
            try
            {
                String appPath = AppDomain.CurrentDomain.BaseDirectory;

                String db_org = appPath + "\\GeoIpOrg.dat";
                String db_isp = appPath + "\\GeoIPISP.dat";
                String db_city = appPath + "\\GeoIpCity.dat";

                // The city database supplies the location; the organization and ISP databases are
                // both read with getOrg, each answering from its own file.
                LookupService cl = new LookupService(db_city, LookupService.GEOIP_STANDARD);
                LookupService clorg = new LookupService(db_org, LookupService.GEOIP_STANDARD);
                LookupService clisp = new LookupService(db_isp, LookupService.GEOIP_STANDARD);

                // The calls run in order, so an exception skips everything after it: if the ISP
                // lookup throws, Organization is set but ISP and every location field keep their
                // defaults.
                Location location = cl.getLocation(ipAddress);
                m_Organization = clorg.getOrg(ipAddress);
                m_ISP = clisp.getOrg(ipAddress);

                // A null location means the address was not found in the city database, yet
                // Organization and ISP may still hold values.
                if (location != null)
                {
                    m_Country = (String)location.countryName;
                    m_City = (String)location.city;
                    m_Region = (String)location.region;
                    m_ZipCode = (String)location.postalCode;
                    m_AreaCode = (int)location.area_code;
                    m_Latitude = (double)location.latitude;
                    m_Longitude = (double)location.longitude;
                }
            }
            catch (Exception ex)
            {
                //failed, oh well
                System.Diagnostics.Trace.WriteLine("GeoLocation not found:- " + ex.ToString());
            }
        }
        #endregion

        #region Properitees
        [DataMember]
        public string ISP
        {
            get { return m_ISP; }
            private set { m_ISP = value; }
        }

        [DataMember]
        public string Organization
        {
            get { return m_Organization; }
            private set { m_Organization = value; }
        }

        [DataMember]
        public string Country
        {
            get { return m_Country; }
            private set { m_Country = value; }
        }

        [DataMember]
        public string City
        {
            get { return m_City; }
            private set { m_City = value; }
        }

        [DataMember]
        public string Region
        {
            get { return m_Region; }
            private set { m_Region = value; }
        }

        [DataMember]
        public string PostalCode
        {
            get { return m_ZipCode; }
            private set { m_ZipCode = value; }
        }

        [DataMember]
        public double Longitude
        {
            get { return m_Longitude; }
            private set { m_Longitude = value; }
        }

        [DataMember]
        public double Latitude
        {
            get { return m_Latitude; }
            private set { m_Latitude = value; }
        }

        [DataMember]
        public int AreaCode
        {
            get { return m_AreaCode; }
            private set { m_AreaCode = value; }
        }

        /// <summary>
        /// Carries unknown contract members through a round trip and is excluded from binary
        /// serialization.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }

        #endregion
    }
}
