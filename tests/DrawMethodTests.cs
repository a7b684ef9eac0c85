/*
 * Tests the plug-in's single routine through its IDrawMethod contract against the stub drawing.
 * Before each test, the constructor empties the shared drawing and checks the reported key list.
 * One test checks the points, extended data and colour of the single solid drawn from fixed
 * numbers, and the other checks that a missing key or an unknown colour makes the routine throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Calls the plug-in through IDrawMethod, each test on an empty drawing.
    /// </summary>
    public class DrawMethodTests
    {
        readonly Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> routine;

        public DrawMethodTests()
        {
            // xUnit makes a new instance for every test, but the drawing is static, so without
            // this clear the objects from an earlier test would break Assert.Single.
            DrawingObject.Drawing.Clear();
            IDrawMethod method = new DrawMethod_UT_Y_QQ_R_N.DrawMethod_UT_Y_QQ_R_N();
            var (keys, routine) = method.DrawMethod();
            Assert.Equal(new[] { "UT_Y_QQ_R_N" }, keys);
            this.routine = routine;
        }

        static Dictionary<string, double> Numbers() => new Dictionary<string, double>
        {
            ["H"] = 1, ["TMH1"] = 1, ["BQL1"] = 1, ["BQH2"] = 2, ["QQL1"] = 1, ["QQW1"] = 1, ["QQW2"] = 1,
            ["P"] = 45, ["W"] = 3, ["a"] = 90, ["BP"] = 2, ["x"] = 10, ["y"] = 20, ["z"] = 30, ["北偏角"] = 90,
        };

        [Fact]
        public void DrawsOneSolidTurnedMovedWithXDataAndColour()
        {
            // Hex 10, 20, 30 are 16, 32, 48, the bytes the colour assertion expects.
            var s = new Dictionary<string, string> { ["color"] = "#102030" };
            var d = Numbers();
            routine(s, d, new List<ulong>());

            var solid = Assert.Single(DrawingObject.Drawing).Value;
            // PP (2, 2, 0) (2, -1, 0) (2, -1, -2) (2, 3, -2), then QQ (1, 2, 1) (1, -1, 1) (1, -1, -2)
            // (1, 3.5, -2), each turned to (-y, x) and moved by (10, 20, 30).
            Assert.Equal(new[] { 8, 22, 30, 11, 22, 30, 11, 22, 28, 7, 22, 28, 8, 21, 31, 11, 21, 31, 11, 21, 28, 6.5, 21, 28 },
                solid.Sections.SelectMany(section => section.SelectMany(p => new[] { p.X, p.Y, p.Z })).Select(c => Math.Round(c, 9)));
            // The routine must record every text entry and then every number entry, each number in
            // its ToString form, so 45 is stored as "45".
            Assert.Equal(s.Select(e => (e.Key, e.Value)).Concat(d.Select(e => (e.Key, e.Value.ToString()))), solid.XData);
            Assert.Equal(((byte)16, (byte)32, (byte)48), solid.Color);
        }

        [Fact]
        public void ThrowsOnAMissingKeyOrAnUnknownColour()
        {
            var d = Numbers();
            d.Remove("北偏角");
            // This call still has a colour entry, so only the removed number key is absent.
            Assert.Throws<KeyNotFoundException>(() => routine(new Dictionary<string, string> { ["color"] = "Red" }, d, new List<ulong>()));
            // Here every number is present and only the "color" entry is missing.
            Assert.Throws<KeyNotFoundException>(() => routine(new Dictionary<string, string>(), Numbers(), new List<ulong>()));
            Assert.ThrowsAny<Exception>(() => routine(new Dictionary<string, string> { ["color"] = "nocolour" }, Numbers(), new List<ulong>()));
        }
    }
}
