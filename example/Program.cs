/*
 * Builds a table from each key the plug-in reports to its one routine, splits the name=value
 * arguments after the first into text and number dictionaries, runs the routine named by the first
 * argument against the shared in-memory drawing, then prints each object's id, kind, colour,
 * section points and extended data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;

namespace Example
{
    /// <summary>
    /// Does the loading program's part: calls the routine that args[0] names, prints the drawing.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            IDrawMethod method = new DrawMethod_UT_Y_QQ_R_N.DrawMethod_UT_Y_QQ_R_N();
            var (keys, routine) = method.DrawMethod();
            // Every key maps to the same routine.
            var routines = keys.ToDictionary(key => key, key => routine);

            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            // The split count of 2 turns "a=b=c" into key "a" and value "b=c"; each argument needs
            // an '=', or pair[1] is out of range.
            foreach (var pair in args.Skip(1).Select(arg => arg.Split(new[] { '=' }, 2)))
            {
                // A value that parses as a double, such as "45", goes to the number table; any
                // other, such as "#102030", goes to the text table, and a repeated key keeps its
                // last value.
                if (double.TryParse(pair[1], out double number))
                {
                    d[pair[0]] = number;
                }
                else
                {
                    s[pair[0]] = pair[1];
                }
            }
            // args[0] must be a reported key, or the lookup throws KeyNotFoundException.
            routines[args[0]](s, d, new List<ulong>());

            foreach (var item in DrawingObject.Drawing)
            {
                Console.WriteLine($"{item.Key} {item.Value.Kind}, colour {item.Value.Color}");
                foreach (var section in item.Value.Sections)
                {
                    Console.WriteLine("  " + string.Join(" ", section.Select(p => $"({p.X}, {p.Y}, {p.Z})")));
                }
                Console.WriteLine("  " + string.Join(", ", item.Value.XData));
            }
        }
    }
}
