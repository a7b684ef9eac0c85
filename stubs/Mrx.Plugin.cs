// Stand-in for the CAD host's API, which can't be had here: it keeps a drawing in memory.
using System;
using System.Collections.Generic;

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X, Y, Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>
    /// An object of the drawing, which maps each id to its object.
    /// </summary>
    public class DrawingObject
    {
        public static readonly Dictionary<ulong, DrawingObject> Drawing = new Dictionary<ulong, DrawingObject>();
        static ulong lastId;
        public string Kind;
        public List<Point[]> Sections;
        public List<(string Key, string Value)> XData = new List<(string, string)>();
        public (byte R, byte G, byte B)? Color;

        internal static ulong Add(string kind, params Point[][] sections)
        {
            Drawing[++lastId] = new DrawingObject { Kind = kind, Sections = new List<Point[]>(sections) };
            return lastId;
        }
    }

    public static class CCreateObject
    {
        public static unsafe ulong CreatePline(ref Point first, int count, bool closed)
        {
            var points = new Point[count];
            fixed (Point* p = &first)
            {
                for (int i = 0; i < count; i++)
                {
                    points[i] = p[i];
                }
            }
            return DrawingObject.Add(closed ? "closed polyline" : "polyline", points);
        }

        public static unsafe ulong LoftSolid(ref ulong firstId, int count)
        {
            var sections = new Point[count][];
            fixed (ulong* ids = &firstId)
            {
                for (int i = 0; i < count; i++)
                {
                    // A copy, since the outlines are deleted afterwards.
                    sections[i] = (Point[])DrawingObject.Drawing[ids[i]].Sections[0].Clone();
                }
            }
            return DrawingObject.Add("loft solid", sections);
        }

        public static void ObjectDelete(ulong id)
        {
            DrawingObject.Drawing.Remove(id);
        }

        // Turns about the Z axis through the origin; angle in degrees.
        public static void ObjectTransform_Z(ulong id, double angle)
        {
            double cos = Math.Cos(angle * Math.PI / 180), sin = Math.Sin(angle * Math.PI / 180);
            Transform(id, p => new Point(p.X * cos - p.Y * sin, p.X * sin + p.Y * cos, p.Z));
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            Transform(id, p => new Point(p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z));
        }

        static void Transform(ulong id, Func<Point, Point> move)
        {
            foreach (var section in DrawingObject.Drawing[id].Sections)
            {
                for (int i = 0; i < section.Length; i++)
                {
                    section[i] = move(section[i]);
                }
            }
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            DrawingObject.Drawing[id].XData.Add((key, value));
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            DrawingObject.Drawing[id].Color = (r, g, b);
        }
    }
}
