using System;
using System.Globalization;

namespace GpxEditor
{
    /// <summary>
    /// GPX Utility
    /// </summary>
    public class GpxUtil
    {
        /// <summary>
        /// Earth radius
        /// </summary>
        private static double EarthRadius = 6378137;    // WGS-84 Standard Earth radius
        /// <summary>
        /// Latitude/Longitude to delta X
        /// </summary>
        /// <param name="lat0">lat0</param>
        /// <param name="lon0">lon0</param>
        /// <param name="lat1">lat1</param>
        /// <param name="lon1">lon1</param>
        /// <returns>delta x value</returns>
        public static double LatLonToDeltaX(double lat0, double lon0, double lat1, double lon1)
        {
            // Uses the mean latitude of the two points for the east-west scale. At 60° latitude,
            // 1° of longitude is about 55.7 km.
            double baseRad = (lat1 + lat0) / 2 * Math.PI / 180;
            double lonRad = (lon1 - lon0) * Math.PI / 180;
            // An equirectangular approximation, accurate for short distances; longitude spans
            // across ±180° give about 40,000 km.
            return lonRad * EarthRadius * Math.Cos(baseRad);
        }
        /// <summary>
        /// Latitude/Longitude to delta X
        /// </summary>
        /// <param name="lon0">lon0</param>
        /// <param name="lon1">lon1</param>
        /// <param name="baseLat">base lat</param>
        /// <returns>delta x value</returns>
        public static double LatLonToDeltaX(double lon0, double lon1, double baseLat)
        {
            baseLat = baseLat * Math.PI / 180;
            double lonRad = (lon1 - lon0) * Math.PI / 180;
            return lonRad * EarthRadius * Math.Cos(baseLat);
        }
        /// <summary>
        /// Delta X to delta longitude
        /// </summary>
        /// <param name="x">x value</param>
        /// <param name="baseLat">base lat</param>
        /// <returns></returns>
        public static double XToDeltaLon(double x, double baseLat)
        {
            // Inverse of the three-argument LatLonToDeltaX; near the poles cos tends to 0 and the
            // result grows without limit.
            double rad = x / Math.Cos(baseLat * Math.PI / 180) / EarthRadius;
            return rad * 180 / Math.PI;
        }
        /// <summary>
        /// Latitude/Longitude to delta Y
        /// </summary>
        /// <param name="lat0">lat0</param>
        /// <param name="lat1">lat1</param>
        /// <returns>delta y value</returns>
        public static double LatLonToDeltaY(double lat0, double lat1)
        {
            double latRad = (lat1 - lat0) * Math.PI / 180;
            // 1° of latitude gives about 111,319 m at this radius.
            return latRad * EarthRadius;
        }
        /// <summary>
        /// Latitude/Longitude to Length
        /// </summary>
        /// <param name="lat0">lat0</param>
        /// <param name="lon0">lon0</param>
        /// <param name="lat1">lat1</param>
        /// <param name="lon1">lon1</param>
        /// <returns>Length</returns>
        public static double LatLonToLength(double lat0, double lon0, double lat1, double lon1)
        {
            double x = LatLonToDeltaX(lat0, lon0, lat1, lon1);
            double y = LatLonToDeltaY(lat0, lat1);
            return Math.Sqrt(x * x + y * y);
        }
        /// <summary>
        /// Latitude/Longitude to delta Y
        /// </summary>
        /// <param name="y">y value</param>
        /// <returns>delta latitude</returns>
        public static double YToDeltaLat(double y)
        {
            double rad = y / EarthRadius;
            return rad * 180 / Math.PI;
        }
        /// <summary>
        /// 文字列からDateTime編集
        /// </summary>
        /// <param name="dtStr">文字列</param>
        /// <returns>DataTime</returns>
        public static DateTime StrToDateTime(string dtStr)
        {
            string s = dtStr;
            // Turns "2020-01-02T03:04:05Z" into "2020/01/02 03:04:05" for DateTime.Parse;
            // fractional seconds are kept, but an offset such as +09:00 is damaged.
            s = s.Replace("T", " ");
            s = s.Replace("Z", "");
            s = s.Replace("-", "/");
            DateTime dt;
            try
            {
                dt = DateTime.Parse(s, CultureInfo.InvariantCulture);
            }
            catch
            {
                // Unparseable or empty time falls back to DateTime.MinValue, so every such point
                // gets the same time.
                dt = new DateTime();
            }
            // Adds a fixed +9 h to UTC whatever the machine's time zone, and differences between
            // points are unaffected.
            dt = dt.AddHours(9);
            return dt;
        }
    }
}
