/*
 * Plain record of window positions and sizes, the map view's centre, scale and layer toggles,
 * dialog positions and a load/save directory. The constructor fills every field with a default
 * value.
 */
using System;

namespace GpxEditor
{
    /// <summary>
    /// Public fields plus a parameterless constructor let a serializer rebuild it field by field.
    /// </summary>
    [Serializable()]
    public class GpxEditorSettings
    {
        public int mainFormX;
        public int mainFormY;
        public int mainFormWidth;
        public int mainFormHeight;
        
        public int mapViewX;
        public int mapViewY;
        public int mapViewWidth;
        public int mapViewHeight;
        
        public double mapViewCenterLat;
        public double mapViewCenterLon;
        public double mapViewScale;
        
        /// <summary>
        /// All three map layers start shown.
        /// </summary>
        public bool mapViewWaypointDisplay;
        public bool mapViewRouteDisplay;
        public bool mapViewTrackDisplay;

        public int wayPointDialogX;
        public int wayPointDialogY;
        public int routeDialogX;
        public int routeDialogY;
        public int trackDialogX;
        public int trackDialogY;

        public string loadSaveDirectory;

        public GpxEditorSettings()
        {
            mainFormX = 80;
            mainFormY = 80;
            mainFormWidth =  916;
            mainFormHeight = 252;

            mapViewX = 160;
            mapViewY = 160;
            mapViewWidth =  760;
            mapViewHeight = 520;

            mapViewCenterLat = 35.6896;
            mapViewCenterLon = 139.6919;
            mapViewScale = 0.1;

            mapViewWaypointDisplay = true;
            mapViewRouteDisplay = true;
            mapViewTrackDisplay = true;

            wayPointDialogX = 100;
            wayPointDialogY = 100;
            routeDialogX = 100;
            routeDialogY = 100;
            trackDialogX = 100;
            trackDialogY = 100;

            loadSaveDirectory = "";
        }
    }
}
