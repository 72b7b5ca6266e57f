/*
 * Holds one track point: its latitude, longitude, elevation and time as text, plus motion figures
 * that GpxTrack computes and stores on it. Read takes the lat and lon attributes and the ele, time
 * and extensions children, and Write emits them back with fixed indentation. DLat and DLon convert
 * between the text and numbers. IsSequential checks the stored figures for time running backwards
 * or an implausible speed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using System.Xml;

namespace GpxEditor
{
    /// <summary>
    /// GPX track ponit information
    /// </summary>
    public class GpxTrackPoint
    {
        /// <summary>
        /// Latitude
        /// </summary>
        public double DLat
        {
            get
            {
                // GPX numbers use a dot whatever the locale, so "35.1" is read the same everywhere.
                return Convert.ToDouble(Lat, CultureInfo.InvariantCulture);
            }
            set
            {
                // The setter stores seven decimals with a dot; for example, 35.1 becomes
                // "35.1000000". The getter throws a FormatException when Lat is empty or not a
                // number.
                Lat = string.Format(CultureInfo.InvariantCulture, "{0:F7}", value);
            }
        }
        /// <summary>
        /// Longitude
        /// </summary>
        public double DLon
        {
            get
            {
                return Convert.ToDouble(Lon, CultureInfo.InvariantCulture);
            }
            set
            {
                Lon = string.Format(CultureInfo.InvariantCulture, "{0:F7}", value);
            }
        }
        /// <summary>
        /// Coordinates, elevation and time are kept as text so they are written back as read. Write
        /// treats an empty Ele or Time as absent.
        /// </summary>
        public string Lat = "";
        public string Lon = "";
        public string Ele = "";
        public string Time = "";
        /// <summary>
        /// GpxTrack.Read and RemovePoint fill these figures. On a point that has only been
        /// constructed, they are all 0.
        /// </summary>
        public double X;                // 経度方向の距離(m)
        public double Y;                // 緯度方向の距離(m)
        public double DeltaX;           // 前点経度方向の距離(m)
        public double DeltaY;           // 前点緯度方向の距離(m)
        public double Length;           // 前点からの長さ(m)
        public double Direction;        // 前点に対する方向(rad)
        public double DeltaDir;         // 前点に対する方向差分(rad)
        public double TimeSec;          // 時間(通算秒sec)
        public double DeltaTimeSec;     // 前点との時間差分(sec)
        public double Speed;            // 速度(m/sec)
        public double Acceleration;     // 加速度(m/sec2)
        public double SideAcc;          // 側方加速度(m/sec2)
        public GpxExtensions Extensions;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GpxTrackPoint()
        {
        }
        /// <summary>
        /// List表示用文字列編集
        /// </summary>
        /// <returns>List表示用文字列</returns>
        public string ListItem()
        {
            DateTime t0 = GpxUtil.StrToDateTime(Time);
            string ans = t0.ToString("yyyy/MM/dd HH:mm:ss") + " ";
            ans += Lat + "/" + Lon;
            // For example, 5 m/s gives "18.00".
            string spd = string.Format("{0:F2}", Speed * 60 * 60 / 1000);   // m/s ==> km/h
            ans += " " + spd + "km/h";
            return ans;
        }
        /// <summary>
        /// Copy
        /// </summary>
        /// <param name="target">copy target</param>
        public void CopyTo(GpxTrackPoint target)
        {
            // GetFields returns the public fields, so every field here, numbers included, is
            // copied in one pass. DLat and DLon are properties, not fields, and need no copy
            // because they derive from Lat and Lon.
            System.Type t = GetType();
            // 値型の処理
            foreach (System.Reflection.FieldInfo fi in t.GetFields())
            {
                fi.SetValue(target, fi.GetValue(this));
            }
            // 参照型の処理
            target.Lat = (string)Lat.Clone();
            target.Lon = (string)Lon.Clone();
            target.Ele = (string)Ele.Clone();
            target.Time = (string)Time.Clone();
            // The reflection pass copied the Extensions reference. A non-null one is replaced here
            // by a separate copy, and a null one is already null in the target.
            if (Extensions != null)
            {
                target.Extensions = new GpxExtensions();
                Extensions.CopyTo(target.Extensions);
            }
        }
        /// <summary>
        /// Read
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        public void Read(XmlTextReader reader)
        {
            // attrの取得
            bool isEmptyElement = reader.IsEmptyElement;
            // Only the lat and lon attributes are kept; any others are ignored.
            if (reader.MoveToFirstAttribute())
            {
                do
                {
                    if (reader.Name.Equals("lat"))
                    {
                        Lat = reader.Value;
                    }
                    else if (reader.Name.Equals("lon"))
                    {
                        Lon = reader.Value;
                    }
                } while (reader.MoveToNextAttribute());
            }
            // An empty element such as <trkpt .../> has no end tag to stop at.
            if (isEmptyElement)
            {
                return;
            }
            // 名前：
            string ename = "";
            // Text goes to the field of the last element started, so only text directly inside ele
            // or time is stored. The extensions block is consumed by its own constructor, which
            // returns on its end tag.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name.Equals("extensions"))
                        {
                            Extensions = new GpxExtensions(reader);
                        }
                        ename = reader.Name;
                        break;
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Text:
                        if (ename.Equals("ele"))
                        {
                            Ele = reader.Value;
                        }
                        else if (ename.Equals("time"))
                        {
                            Time = reader.Value;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // The loop ends on this point's end tag and leaves the reader there for
                        // GpxTrack.Read.
                        if (reader.Name.Equals("trkpt"))
                        {
                            return;
                        }
                        break;
                    case XmlNodeType.Attribute:
                        break;
                }
            }
        }
        /// <summary>
        /// Write
        /// </summary>
        /// <param name="sw">Output</param>
        public void Write(StreamWriter sw)
        {
            // Ele and Time are written only when they are non-empty, so a point read without them
            // is written back without them.
            sw.Write("      <trkpt lat=\"" + SecurityElement.Escape(Lat) + "\" lon=\"" + SecurityElement.Escape(Lon) + "\">\n");
            if (Ele.Length > 0)
            {
                sw.Write("        <ele>" + SecurityElement.Escape(Ele) + "</ele>\n");
            }
            if (Time.Length > 0)
            {
                sw.Write("        <time>" + SecurityElement.Escape(Time) + "</time>\n");
            }
            if (Extensions != null)
            {
                Extensions.Write(sw, "      ");
            }
            sw.Write("      </trkpt>\n");
        }
        /// <summary>
        /// LogsOutputのチェック
        /// </summary>
        /// <returns>チェック結果</returns>
        public bool IsSequential()
        {
            // 時間が戻る区間
            if (DeltaTimeSec < 0)
            {
                return false;
            }
            // 速度が異常
            // 83m/s = 300km/h 以上
            if (Speed < 0 || Speed > 83)
            {
                return false;
            }
            // A point whose figures were never computed has both values at 0 and passes.
            return true;
        }
    }
}
