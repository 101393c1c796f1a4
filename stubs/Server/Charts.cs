// Stand-in for the chart image service: draws a PNG from the chart URL's type, size, data and colours.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

namespace Server
{
    internal static class Charts
    {
        private static readonly string[] Palette = { "FF9900", "3366CC", "DC3912", "109618", "990099", "0099C6" };

        /// <summary>GET /chart?cht=…&amp;chs=WxH&amp;chd=t:…[&amp;chco=…][&amp;chf=bg,s,…][&amp;chtt=…]</summary>
        public static Response Image(Request r)
        {
            string type = r.Query["cht"];
            string[] size = (r.Query["chs"] ?? "").Split('x');
            int width, height;
            // Each side may be up to 1000 here, so 1000x1000 is drawn; the public chart service
            // also caps the whole area at 300,000 pixels and refuses larger sizes.
            if (type == null || size.Length != 2 || !int.TryParse(size[0], out width) || !int.TryParse(size[1], out height)
                || width < 1 || height < 1 || width > 1000 || height > 1000)
                return Response.Text(400, "cht and chs=WxH (at most 1000x1000) are required");
            List<float[]> data = Data(r.Query["chd"], r.Query["chds"]);
            // Only text encoding is read; the public service also takes simple (s:) and extended
            // (e:) encodings, which get a 400 here.
            if (data == null)
                return Response.Text(400, "chd must be text encoded (t:1,2|3,4)");
            // Each chco colour is cut to its first six hex digits and drawn opaque, whereas the
            // public service also reads an alpha byte given as RRGGBBAA.
            string[] colors = string.IsNullOrEmpty(r.Query["chco"]) ? Palette : r.Query["chco"].Split(',');

            using (var bitmap = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Only a solid bg fill is used; chart-area (c) fills and gradient or stripe fills,
                // which the public service draws, are ignored here.
                g.Clear(Background(r.Query["chf"]));
                var plot = new RectangleF(10, 10, width - 20, height - 20);
                string title = r.Query["chtt"];
                if (!string.IsNullOrEmpty(title))
                {
                    using (var font = new Font(FontFamily.GenericSansSerif, 9f))
                    {
                        // The title is drawn as given, while the public service turns a '|' in
                        // chtt into a line break.
                        g.DrawString(title, font, Brushes.Black, new RectangleF(0, 2, width, 16), new StringFormat { Alignment = StringAlignment.Center });
                    }
                    plot = new RectangleF(10, 22, width - 20, height - 32);
                }
                if (plot.Width > 0 && plot.Height > 0)
                {
                    // Only six chart types are drawn, and other types the public service draws,
                    // such as bvs or lxy, get a 400 here; labels, legends and axes (chl, chdl,
                    // chxt) are never drawn.
                    switch (type)
                    {
                        case "lc": Lines(g, plot, data, colors); break;
                        case "bvg": Bars(g, plot, data, colors); break;
                        case "p": Pie(g, plot, data, colors, 0); break;
                        case "p3": Pie(g, plot, data, colors, Math.Max(4, plot.Height / 8)); break;
                        case "s": Scatter(g, plot, data, colors); break;
                        case "v": Venn(g, plot, data, colors); break;
                        default: return Response.Text(400, "Unknown chart type: " + type);
                    }
                }
                var png = new MemoryStream();
                bitmap.Save(png, ImageFormat.Png);
                return new Response { ContentType = "image/png", Body = png.ToArray() };
            }
        }

        /// <summary>
        /// The data sets of a text-encoded chd as 0–100, scaled from chds=min,max when given; null
        /// when it isn't one.
        /// </summary>
        private static List<float[]> Data(string chd, string chds)
        {
            if (chd == null || !chd.StartsWith("t:"))
                return null;
            float min = 0, max = 100;
            string[] range = (chds ?? "").Split(',');
            if (range.Length == 2 && (!float.TryParse(range[0], NumberStyles.Float, CultureInfo.InvariantCulture, out min)
                                      || !float.TryParse(range[1], NumberStyles.Float, CultureInfo.InvariantCulture, out max) || max <= min))
                return null;
            var sets = new List<float[]>();
            foreach (string set in chd.Substring(2).Split('|'))
            {
                string[] values = set.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                var numbers = new float[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    if (!float.TryParse(values[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
                        return null;
                    numbers[i] = Math.Max(0, Math.Min(100, (numbers[i] - min) * 100 / (max - min)));
                }
                sets.Add(numbers);
            }
            return sets;
        }

        private static Color Background(string chf)
        {
            // chf=bg,s,RRGGBB (several fills are separated by '|').
            foreach (string fill in (chf ?? "").Split('|'))
            {
                string[] parts = fill.Split(',');
                if (parts.Length == 3 && parts[0] == "bg" && parts[1] == "s")
                    return ColorOf(parts[2]);
            }
            return Color.White;
        }

        private static Color ColorOf(string rrggbb)
        {
            int rgb;
            if (rrggbb.Length >= 6 && int.TryParse(rrggbb.Substring(0, 6), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
                return Color.FromArgb(255, Color.FromArgb(rgb));
            return Color.Gray;
        }

        private static Color SetColor(string[] colors, int i)
        {
            return ColorOf(colors[i % colors.Length]);
        }

        private static float Y(RectangleF plot, float value)
        {
            return plot.Bottom - plot.Height * value / 100f;
        }

        private static void Lines(Graphics g, RectangleF plot, List<float[]> data, string[] colors)
        {
            for (int s = 0; s < data.Count; s++)
            {
                float[] set = data[s];
                if (set.Length == 0)
                    continue;
                var points = new PointF[set.Length];
                for (int i = 0; i < set.Length; i++)
                    points[i] = new PointF(set.Length == 1 ? plot.Left : plot.Left + plot.Width * i / (set.Length - 1), Y(plot, set[i]));
                using (var pen = new Pen(SetColor(colors, s), 2))
                {
                    if (points.Length > 1)
                        g.DrawLines(pen, points);
                    else
                        g.DrawEllipse(pen, points[0].X - 2, points[0].Y - 2, 4, 4);
                }
            }
        }

        private static void Bars(Graphics g, RectangleF plot, List<float[]> data, string[] colors)
        {
            int groups = 0;
            foreach (float[] set in data)
                groups = Math.Max(groups, set.Length);
            if (groups == 0 || data.Count == 0)
                return;
            float groupWidth = plot.Width / groups;
            float barWidth = groupWidth * 0.8f / data.Count;
            for (int s = 0; s < data.Count; s++)
            {
                using (var brush = new SolidBrush(SetColor(colors, s)))
                {
                    for (int i = 0; i < data[s].Length; i++)
                    {
                        float top = Y(plot, data[s][i]);
                        g.FillRectangle(brush, plot.Left + groupWidth * i + groupWidth * 0.1f + barWidth * s, top, barWidth, plot.Bottom - top);
                    }
                }
            }
        }

        /// <summary>Slices of the first data set; depth > 0 draws the pie in perspective.</summary>
        private static void Pie(Graphics g, RectangleF plot, List<float[]> data, string[] colors, float depth)
        {
            float[] set = data.Count > 0 ? data[0] : new float[0];
            float total = 0;
            foreach (float value in set)
                total += value;
            if (total <= 0)
                return;
            float diameter = Math.Min(plot.Width, (plot.Height - depth) * (depth > 0 ? 2 : 1));
            float height = depth > 0 ? diameter / 2 : diameter;
            var pie = new RectangleF(plot.Left + (plot.Width - diameter) / 2, plot.Top + (plot.Height - height - depth) / 2, diameter, height);
            for (float d = depth; d >= 0; d--)
            {
                float start = -90;
                for (int i = 0; i < set.Length; i++)
                {
                    float sweep = 360f * set[i] / total;
                    Color color = SetColor(colors, i);
                    if (d > 0)
                        color = Color.FromArgb(color.R * 2 / 3, color.G * 2 / 3, color.B * 2 / 3);
                    using (var brush = new SolidBrush(color))
                        g.FillPie(brush, pie.X, pie.Y + d, pie.Width, pie.Height, start, sweep);
                    start += sweep;
                }
            }
        }

        /// <summary>The first data set gives the x values, the second the y values (else the x values' order).</summary>
        private static void Scatter(Graphics g, RectangleF plot, List<float[]> data, string[] colors)
        {
            if (data.Count == 0)
                return;
            float[] xs = data[0];
            float[] ys = data.Count > 1 ? data[1] : null;
            using (var brush = new SolidBrush(SetColor(colors, 0)))
            {
                for (int i = 0; i < xs.Length; i++)
                {
                    float x = ys != null ? plot.Left + plot.Width * xs[i] / 100f : plot.Left + plot.Width * i / Math.Max(1, xs.Length - 1);
                    float y = Y(plot, ys != null && i < ys.Length ? ys[i] : xs[i]);
                    g.FillEllipse(brush, x - 3, y - 3, 6, 6);
                }
            }
        }

        /// <summary>Up to three translucent circles whose areas follow the first three values.</summary>
        private static void Venn(Graphics g, RectangleF plot, List<float[]> data, string[] colors)
        {
            // The public service reads the values after the first three as the overlaps of the
            // circles, but here they are ignored and the circles stay at fixed places.
            float[] set = data.Count > 0 ? data[0] : new float[0];
            float radius = Math.Min(plot.Width, plot.Height) / 3.2f;
            var centres = new[]
            {
                new PointF(plot.Left + plot.Width / 2 - radius / 2, plot.Top + plot.Height / 2 - radius / 3),
                new PointF(plot.Left + plot.Width / 2 + radius / 2, plot.Top + plot.Height / 2 - radius / 3),
                new PointF(plot.Left + plot.Width / 2, plot.Top + plot.Height / 2 + radius / 2)
            };
            float max = 0;
            for (int i = 0; i < set.Length && i < 3; i++)
                max = Math.Max(max, set[i]);
            for (int i = 0; i < set.Length && i < 3; i++)
            {
                if (max <= 0 || set[i] <= 0)
                    continue;
                float r = radius * (float)Math.Sqrt(set[i] / max);
                using (var brush = new SolidBrush(Color.FromArgb(140, SetColor(colors, i))))
                    g.FillEllipse(brush, centres[i].X - r, centres[i].Y - r, 2 * r, 2 * r);
            }
        }
    }
}
