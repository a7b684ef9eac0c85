/*
 * Registers one named drawing routine that turns a parameter dictionary into a lofted solid. The
 * routine reads dimensions and degree angles from d, derives heights and lengths, and builds two
 * closed four-point profiles in planes x = p and x = j. It lofts between them, deletes the
 * profiles, rotates the solid by the north angle, and moves it to (x, y, z). Finally it copies
 * every s and d entry onto the solid as extended data and colours it from s["color"].
 */
using System;
using System.Collections.Generic;
using Mrx.Plugin;
using System.Drawing;
using System.Web.UI.WebControls;
using MainFormWithIterface;
using Point = Mrx.Plugin.Point;

namespace DrawMethod_UT_Y_QQ_R_N
{
    public class DrawMethod_UT_Y_QQ_R_N : IDrawMethod
    {
        /// <summary>
        /// Returns the routine's names together with the action that draws it.
        /// </summary>
        public (string[], Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod()
        {
            return (new string[] { "UT_Y_QQ_R_N" }, (s, d, tempIds) =>
            {
                double ar = d["H"];//竖井半径
                double f = d["TMH1"];//通道尾段竖井以上断面高度
                double g = d["BQL1"];//变通侧尾段长度
                double h = d["BQH2"];//变通侧斜腰段长度
                double i = d["QQL1"];//切切侧尾段长度
                double j = d["QQW1"];//切切侧尾段宽度
                double k = d["QQW2"];//切切侧斜腰段宽度
                // Degrees become radians, as Math.Tan and Math.Cos expect.
                double l = d["P"] * Math.PI / 180;//变通侧坡度
                double m = d["W"];//通道宽度
                double n = d["a"] * Math.PI / 180;//斜腰侧倾角
                double o = d["BP"];//变坡倍数
                double p = j + k;//切切处断面宽
                double q = ar + f;//顶部总高度
                // cos(|π/2 − n|) equals sin n, so at a = 90° the divisor is 1. For example, H=2,
                // W=5, QQW1=3 and P=10° give r = 2 + 2·tan10° ≈ 2.353.
                double r = ar + (m - j) / Math.Cos(Math.Abs(Math.PI / 2 - n)) * Math.Tan(l);//变通处高度
                double t = r - k / Math.Cos(Math.Abs(Math.PI / 2 - n)) * Math.Tan(l);//变通侧斜腰前切切高度
                double u = g / Math.Cos(Math.Abs(Math.PI / 2 - n)) + h / (o * Math.Cos(Math.Abs(Math.PI / 2 - n)));//变通侧斜腰段尾段两段长度
                double v = i / Math.Cos(Math.Abs(Math.PI / 2 - n));//切切侧尾段长度

                // Dividing by o shortens the sloped length, so BP must not be zero.
                double bqOuterLength = r / (o * Math.Cos(Math.Abs(Math.PI / 2 - n))) + u;//变通侧外长
                double qqFloorWidth = p * Math.Tan(Math.Abs(Math.PI / 2 - n));//切切侧底面宽
                double bqInnerLength = t / (o * Math.Cos(Math.Abs(Math.PI / 2 - n))) + u;//变通侧内长
                double entryFloorWidth = j * Math.Tan(Math.Abs(Math.PI / 2 - n));//入口处底面宽

                double posX = d["x"];
                double posY = d["y"];
                double posZ = d["z"];
                double northAngle = d["北偏角"];

                // The profile falls from z = −q + t down to −q, with y measured from the
                // floor-width offset.
                Point PP1 = new Point(p, qqFloorWidth + u, -q + t);
                Point PP2 = new Point(p, qqFloorWidth - v, -q + t);
                Point PP3 = new Point(p, qqFloorWidth - v, -q);
                Point PP4 = new Point(p, qqFloorWidth + bqInnerLength, -q);
                Point[] PP = new Point[] { PP1, PP2, PP3, PP4 };

                Point QQ1 = new Point(j, entryFloorWidth + u, -q + r);
                Point QQ2 = new Point(j, entryFloorWidth - v, -q + r);
                Point QQ3 = new Point(j, entryFloorWidth - v, -q);
                Point QQ4 = new Point(j, entryFloorWidth + bqOuterLength, -q);
                Point[] QQ = new Point[] { QQ1, QQ2, QQ3, QQ4 };

                // Passing ref to the first element hands over the whole array, and true closes the
                // outline.
                ulong idPP = CCreateObject.CreatePline(ref PP[0], PP.Length, true);
                ulong idQQ = CCreateObject.CreatePline(ref QQ[0], QQ.Length, true);
                ulong[] outlineIds = { idPP, idQQ };
                ulong id = CCreateObject.LoftSolid(ref outlineIds[0], outlineIds.Length);

                // The outlines are needed only for the loft, so they are removed afterwards.
                CCreateObject.ObjectDelete(idPP);
                CCreateObject.ObjectDelete(idQQ);

                CCreateObject.ObjectTransform_Z(id, northAngle);

                CCreateObject.ObjectMove(id, new Point(0, 0, 0), new Point(posX, posY, posZ));

                foreach (var entry in s)
                {
                    Tools.AddXData(id, entry.Key, entry.Value);
                }
                // Numeric values are stored as strings.
                foreach (var entry in d)
                {
                    Tools.AddXData(id, entry.Key, entry.Value.ToString());
                }

                // A missing "color" key throws KeyNotFoundException. The converter accepts colour
                // names or hex text.
                Color color = (Color)new WebColorConverter().ConvertFromString(s["color"]);
                Tools.SetObjectColor(id, color.R, color.G, color.B);
            });
        }

    }
}
