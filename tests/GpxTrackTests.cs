/*
 * Tests the per-point values a track computes from the sample's Later track: segment length, time
 * step and speed, the total length, the validity check and recomputation after a point is removed.
 * One test switches to a comma-decimal culture to show that coordinates still parse and format
 * with a dot.
 */
using System;
using System.Globalization;
using System.Threading;
using Xunit;

namespace GpxEditor.Tests
{
    public class GpxTrackTests
    {
        static GpxTrack Later()
        {
            return GpxDataTests.Read(Ui.Data("sample.gpx")).Tracks[1];
        }

        [Fact]
        public void Read_ComputesSegmentLengthAndSpeed()
        {
            GpxTrack t = Later();

            // Point 1 lies 111.32 from point 0 and comes 10 seconds later, giving a speed of
            // 111.32 / 10 = 11.132. Two equal segments add up to 222.64.
            Assert.Equal(111.32, t.Points[1].Length, 2);
            Assert.Equal(10, t.Points[1].DeltaTimeSec);
            Assert.Equal(11.132, t.Points[2].Speed, 3);
            Assert.Equal(222.64, t.Length(), 2);
            // Going straight on has no side acceleration.
            Assert.Equal(0, t.Points[2].SideAcc);
        }

        [Fact]
        public void Coordinates_UseADotAsTheDecimalPointWhateverTheLocale()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so any culture-dependent parsing or formatting
            // of coordinates would fail here.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(222.64, Later().Length(), 2);
                GpxWayPoint p = new GpxWayPoint();
                p.DLat = 35.5;
                Assert.Equal("35.5000000", p.Lat);
                Assert.Equal(35.5, p.DLat);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void IsPointsOk_FlagsABackwardTimeStepOrASpeedOver83()
        {
            GpxData data = GpxDataTests.Read(Ui.Data("sample.gpx"));
            Assert.True(data.Tracks[1].IsPointsOk());
            Assert.False(data.Tracks[0].IsPointsOk());

            GpxTrackPoint p = data.Tracks[1].Points[2];
            // A single negative time step is enough to fail the check.
            p.DeltaTimeSec = -1;
            Assert.False(data.Tracks[1].IsPointsOk());
        }

        [Fact]
        public void RemovePoint_RecomputesTheSegmentOfTheNextPoint()
        {
            GpxTrack t = Later();

            // Removing the middle point merges its two segments: 111.32 + 111.32 = 222.64 over 10
            // + 10 = 20 seconds, so the speed stays 11.132.
            t.RemovePoint(1);

            Assert.Equal(2, t.Points.Count);
            Assert.Equal(222.64, t.Points[1].Length, 2);
            Assert.Equal(20, t.Points[1].DeltaTimeSec);
            Assert.Equal(11.132, t.Points[1].Speed, 3);
        }

        [Fact]
        public void RemovePoint_OfTheOnlyPointLeavesATrackWithNoPointsThatStillSorts()
        {
            GpxTrack t = new GpxTrack();
            t.Points.Add(new GpxTrackPoint());

            // Removing the only point must not throw, even though no next point exists to
            // recompute.
            t.RemovePoint(0);

            Assert.Empty(t.Points);
            // TrackDialog's OK applies the emptied track through UpdateTrack, which sorts tracks.
            GpxData data = GpxDataTests.Read(Ui.Data("sample.gpx"));
            Assert.Equal(0, data.UpdateTrack(1, t));
        }

        [Fact]
        public void RemovePoint_ClearsTheSegmentOfANewFirstPoint()
        {
            GpxTrack t = Later();

            // The new first point has no predecessor, so its length and speed become 0. The total
            // drops to the single remaining segment, 111.32.
            t.RemovePoint(0);

            Assert.Equal("35.6810000", t.Points[0].Lat);
            Assert.Equal(0, t.Points[0].Length);
            Assert.Equal(0, t.Points[0].Speed);
            Assert.Equal(111.32, t.Length(), 2);
        }
    }
}
