namespace FenvaLio.SightMax.Utility
{
    /// <summary>
    /// Date formatting functions.
    /// </summary>
    public class SmartFormatDate
    {
        #region Return a date value specified in the radio button or dropbox.
        /// <summary>
        /// Removes the time of day from a date.
        /// </summary>
        /// <param name="dt">date to be rounded</param>
        /// <returns>the date at midnight</returns>
        public static System.DateTime RoundToDay(System.DateTime dt)
        {
            // The result keeps the calendar date but has DateTimeKind.Unspecified, whatever Kind
            // dt had.
            System.DateTime dtPeriod = new System.DateTime(dt.Year, dt.Month, dt.Day);
            return dtPeriod;
        }
        #endregion Return a date value specified in the radio button or dropbox.

    }
}
