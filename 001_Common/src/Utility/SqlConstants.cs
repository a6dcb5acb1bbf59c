using System;

namespace FenvaLio.SightMax.Utility
{
    /// <summary>
    /// A convenient class where various SQL constants are stored.  Put any future hard-coded
    /// database constants here so that there is consistency throughout the rest of the application.
    /// </summary>
    public class SqlConstants
    {
        private static DateTime _minSqlDateTime;
        private static DateTime _maxSqlDateTime;

        /// <summary>
        /// These bounds match the SQL Server datetime range. Values outside it must be clamped
        /// before they are stored. The maximum is kept to whole seconds.
        /// </summary>
        static SqlConstants()
        {
            _minSqlDateTime = new DateTime(1753, 1, 1, 0, 0, 0);
            _maxSqlDateTime = new DateTime(9999, 12, 31, 23, 59, 59);
        }

        public static DateTime MinSqlDateTime
        {
            get
            {
                return SqlConstants._minSqlDateTime;
            }
        }

        public static DateTime MaxSqlDateTime
        {
            get
            {
                return SqlConstants._maxSqlDateTime;
            }
        }
    }
}
