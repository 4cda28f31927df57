/*
 * Holds application-wide constants: date and date-time format patterns, a server base address,
 * chart-type and mode selectors, data-count bounds, two-digit category codes and a minimum date.
 */
using System;

namespace SYDENOR.SmartSPC
{
    public static class Defineds
    {
        public const string DATE_FORMAT = "yyyy-MM-dd";
        public const string DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public const string HOST_URL = "http://spc-server.example:9750/";

        /// <summary>
        /// The chart-type selectors are strings, while SPC and KPI below are ints, so each must be
        /// compared against a value of the same type.
        /// </summary>
        public const string XBarR = "1";
        public const string XBars = "2";
        public const int SPC = 1;
        public const int KPI = 2;

        public const int MIN_DATA = 2;
        public const int SPC_MAXDATA = 27;
        public const int KPI_MAXDATA = 15;

        /// <summary>
        /// Codes compare as text, so "1" does not match "01".
        /// </summary>
        public const string Product = "00";
        public const string Management = "01";
        public const string Facility = "02";
        public const string Customer = "03";
        public const string Abnormality = "04";
        public const string Model = "05";
        public const string Item = "06";
        public const string Shapes = "07";
        public const string DefaultValue = "08";
        public const string LotUnit = "09";
        public const string APP_NAME = "smartSPC";
        /// <summary>
        /// MINDATE is a static field because a DateTime cannot be a const.
        /// </summary>
        public static DateTime MINDATE = new DateTime(1900, 1, 1);
    }
}
