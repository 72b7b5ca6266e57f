/*
 * Tests GpxData without any window: reading and sorting, writing and reading back, undo and redo,
 * bounds recomputation and way point CSV lines. Every test builds its data through Read, which
 * feeds a TextReader to GpxData.Read through an XmlTextReader. Written output is collected in
 * memory by StringWriterStream so that it can be read back or compared as text.
 */
using System.IO;
using System.Text;
using System.Xml;
using Xunit;

namespace GpxEditor.Tests
{
    public class GpxDataTests
    {
        /// <summary>
        /// Internal so that GpxTrackTests can reuse it. The file is read as UTF-8.
        /// </summary>
        internal static GpxData Read(string path)
        {
            return Read(new StreamReader(path, Encoding.UTF8));
        }

        static GpxData Read(TextReader text)
        {
            XmlTextReader xr = new XmlTextReader(text);
            // With no resolver, the reader fetches no external DTDs or entities.
            xr.XmlResolver = null;
            GpxData data = new GpxData();
            data.Read(xr);
            xr.Close();
            return data;
        }

        [Fact]
        public void Read_SortsWayPointsAndRoutesByNameAndTracksByStartTime()
        {
            GpxData data = Read(Ui.Data("sample.gpx"));

            Assert.Equal(new[] { "Alpha", "東京" }, new[] { data.WayPoints[0].Name, data.WayPoints[1].Name });
            Assert.Equal(new[] { "Beta Route", "Zeta Route" }, new[] { data.Routes[0].Name, data.Routes[1].Name });
            Assert.Equal(new[] { "Earlier", "Later" }, new[] { data.Tracks[0].Name, data.Tracks[1].Name });
            Assert.False(data.UndoAble);
        }

        [Fact]
        public void WriteThenRead_GivesBackTextWithMarkupCharacters()
        {
            // Entities, CDATA and quoted attribute values appear in the creator, metadata link,
            // way point text, extensions, route and track. Write must escape each of them again
            // for the read-back values to match.
            GpxData data = Read(new StringReader("<gpx creator=\"A &amp; B\"><metadata><link href=\"x?a=1&amp;b=2\"><text>&lt;T&gt;</text></link></metadata>"
                + "<wpt lat=\"1\" lon=\"2\"><name>Fish &amp; Chips</name><cmt>a&lt;b</cmt><desc><![CDATA[x & <y>]]></desc><extensions><e k=\"say &quot;hi&quot;\">x &amp; y</e></extensions></wpt>"
                + "<rte><name>R&amp;R</name><rtept lat=\"1\" lon=\"2\"><name>&lt;p&gt;</name></rtept></rte>"
                + "<trk><name>T &amp; T</name><trkseg><trkpt lat=\"1\" lon=\"2\"><time>&lt;t&gt;</time></trkpt></trkseg></trk></gpx>"));
            StringWriterStream sw = new StringWriterStream();
            data.Write(sw);

            GpxData back = Read(new StringReader(sw.Text));

            Assert.Equal("A & B", back.Creator);
            Assert.Equal("x?a=1&b=2", back.Metadata.LinkHref);
            Assert.Equal("<T>", back.Metadata.LinkText);
            Assert.Equal("Fish & Chips", back.WayPoints[0].Name);
            Assert.Equal("a<b", back.WayPoints[0].Cmt);
            Assert.Equal("x & <y>", back.WayPoints[0].Desc);
            GpxElement e = back.WayPoints[0].Extensions.Children[0];
            Assert.Equal("say \"hi\"", e.Attributes[0].Value);
            Assert.Equal("x & y", e.Value);
            Assert.Equal("R&R", back.Routes[0].Name);
            Assert.Equal("<p>", back.Routes[0].Points[0].Name);
            Assert.Equal("T & T", back.Tracks[0].Name);
            Assert.Equal("<t>", back.Tracks[0].Points[0].Time);
        }

        [Fact]
        public void Read_StopsAtTheEndOfSelfClosingPointsAndExtensions()
        {
            // Self-closing metadata, rte, trk, wpt and extensions elements must each end at their
            // own tag, without consuming the siblings that follow them.
            GpxData data = Read(new StringReader("<gpx><metadata/><rte/><trk/><wpt lat=\"1\" lon=\"2\"/><wpt lat=\"3\" lon=\"4\"><name>B</name><extensions/></wpt><wpt lat=\"5\" lon=\"6\"><name>C</name></wpt>"
                + "<rte><name>R</name><rtept lat=\"1\" lon=\"2\"/><rtept lat=\"3\" lon=\"4\"/></rte>"
                + "<trk><name>T1</name><trkseg><trkpt lat=\"1\" lon=\"2\"/><trkpt lat=\"3\" lon=\"4\"/></trkseg></trk>"
                + "<trk><name>T2</name><trkseg><trkpt lat=\"5\" lon=\"6\"><time>2026-01-01T00:00:00Z</time></trkpt></trkseg></trk></gpx>"));

            // The nameless way point reads with an empty name, which sorts first. The empty rte
            // and trk likewise come first, which is why R and T1 sit at index 1.
            Assert.Equal(new[] { "", "B", "C" }, new[] { data.WayPoints[0].Name, data.WayPoints[1].Name, data.WayPoints[2].Name });
            // A latitude of 5 on C shows that B's empty extensions did not swallow the next way
            // point.
            Assert.Equal("5", data.WayPoints[2].Lat);
            Assert.Equal(2, data.Routes[1].Points.Count);
            Assert.Equal("3", data.Routes[1].Points[1].Lat);
            Assert.Equal(new[] { "", "T1", "T2" }, new[] { data.Tracks[0].Name, data.Tracks[1].Name, data.Tracks[2].Name });
            Assert.Equal(2, data.Tracks[1].Points.Count);
        }

        [Fact]
        public void Undo_RevertsEachKindOfStepAndRedoAppliesItAgain()
        {
            GpxData data = Read(Ui.Data("sample.gpx"));
            // References are kept so that Assert.Same can show that undo brings back the same
            // objects, not copies.
            GpxWayPoint tokyo = data.WayPoints[1];
            GpxRoute beta = data.Routes[0];
            GpxTrack earlier = data.Tracks[0];

            GpxWayPoint renamed = new GpxWayPoint();
            tokyo.CopyTo(renamed);
            renamed.Name = "Aardvark";
            // UpdateWayPoint returns the entry's index after re-sorting. Aardvark sorts before
            // Alpha, so the result is 0.
            Assert.Equal(0, data.UpdateWayPoint(1, renamed));
            data.RemoveRoute(0);
            GpxTrack copy = new GpxTrack();
            earlier.CopyTo(copy);
            data.AddTrack(copy);

            // Undo runs in reverse order: first the added track, then the removed route, then the
            // rename.
            data.Undo();
            Assert.Equal(2, data.Tracks.Count);
            Assert.Same(earlier, data.Tracks[0]);
            data.Undo();
            Assert.Same(beta, data.Routes[0]);
            data.Undo();
            Assert.Same(tokyo, data.WayPoints[1]);
            Assert.Equal("Alpha", data.WayPoints[0].Name);
            Assert.False(data.UndoAble);

            // Redo reapplies the rename with the same renamed object and then removes Beta Route
            // again. The track addition is still waiting, so RedoAble stays true.
            data.Redo();
            Assert.Same(renamed, data.WayPoints[0]);
            data.Redo();
            Assert.Equal("Zeta Route", data.Routes[0].Name);
            Assert.True(data.RedoAble);
        }

        [Fact]
        public void NewEdit_DropsTheStepsUndoneBeforeIt()
        {
            GpxData data = Read(Ui.Data("sample.gpx"));
            data.RemoveWayPoint(0);
            data.Undo();

            // A new edit after an undo discards the undone step. A single Undo then empties the
            // history and leaves both way points in place.
            data.RemoveTrack(1);

            Assert.False(data.RedoAble);
            data.Undo();
            Assert.False(data.UndoAble);
            Assert.Equal(2, data.WayPoints.Count);
            Assert.Equal(2, data.Tracks.Count);
        }

        [Fact]
        public void UpdateLatLonLimit_RecomputesBoundsOnlyForAnEditedFile()
        {
            GpxData data = Read(Ui.Data("sample.gpx"));
            // On an unedited file the bounds keep the value read from the file.
            data.UpdateLatLonLimit();
            Assert.Equal("0", data.Metadata.MaxLat);

            data.RemoveTrack(1);
            // After an edit they are recomputed from the remaining items and written with seven
            // decimals.
            data.UpdateLatLonLimit();

            Assert.Equal("35.6900000", data.Metadata.MaxLat);
            Assert.Equal("35.6700000", data.Metadata.MinLat);
            Assert.Equal("139.7000000", data.Metadata.MaxLon);
            Assert.Equal("139.6700000", data.Metadata.MinLon);
        }

        [Fact]
        public void WriteCSV_UsesTheGivenNameSpeedAndComment()
        {
            GpxWayPoint p = Read(Ui.Data("sample.gpx")).WayPoints[0];
            StringWriterStream sw = new StringWriterStream();

            // An empty name with false writes lon, lat and the way point's own name. Cam with 60
            // and true writes Cam@60 in place of the name and adds the comment First. Longitude
            // comes before latitude, and each line ends in \n.
            p.WriteCSV(sw, "", 0, false);
            p.WriteCSV(sw, "Cam", 60, true);

            Assert.Equal("139.6900000,35.6850000,\"Alpha\"\n139.6900000,35.6850000,\"Cam@60\",\"First\"\n", sw.Text);
        }

        class StringWriterStream : StreamWriter
        {
            /// <summary>
            /// UTF-8 without a byte order mark, so Text starts with the written data.
            /// </summary>
            public StringWriterStream() : base(new MemoryStream(), new UTF8Encoding(false)) { }

            public string Text
            {
                get
                {
                    // Flush first, or characters still buffered in the writer would be missing
                    // from the stream.
                    Flush();
                    return Encoding.UTF8.GetString(((MemoryStream)BaseStream).ToArray());
                }
            }
        }
    }
}
