namespace GpxEditor
{
    /// <summary>
    /// LatLon Limit
    /// </summary>
    public class LatLonLimit
    {
        /// <summary>
        /// Max latitude
        /// </summary>
        public double MaxLat;
        /// <summary>
        /// Min latitude
        /// </summary>
        public double MinLat;
        /// <summary>
        /// Max longitude
        /// </summary>
        public double MaxLon;
        /// <summary>
        /// Min longitude
        /// </summary>
        public double MinLon;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LatLonLimit()
        {
            // 矛盾した値として初期化
            MaxLat = -90;
            // The start values are inverted, so the first Update sets all four bounds; if no point
            // is added, Max stays below Min.
            MinLat = 90;
            MaxLon = -180;
            MinLon = 180;
        }
        /// <summary>
        /// 値更新
        /// </summary>
        /// <param name="lat">latitude</param>
        /// <param name="lon">longitude</param>
        public void Update(double lat, double lon)
        {
            if (lat > MaxLat)
            {
                MaxLat = lat;
            }
            if (lat < MinLat)
            {
                MinLat = lat;
            }
            if (lon > MaxLon)
            {
                MaxLon = lon;
            }
            if (lon < MinLon)
            {
                MinLon = lon;
            }
        }
    }
}
