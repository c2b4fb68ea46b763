/*
 * Holds one name/value pair of an INI-style file and converts its raw text to and from typed
 * values. Every typed property reads and writes the same m_value string, so setting one form and
 * getting another reinterprets the same text. The getters parse leniently: unparseable or missing
 * parts become zero or default values. Multi-part values are comma-separated. The array setters
 * end each element with a comma, and the getters' RemoveEmptyEntries split drops that trailing
 * comma again. KeyCollection is the plain list of these pairs that SectionData keeps.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Drawing;
using System.Collections.ObjectModel;
namespace evteRo.IniF
{
    public class KeyData
    {
        private string m_name;
        /// <summary>
        /// The single raw text behind every Value* property; an empty string marks the key as not
        /// Valid, which makes SectionData.ToString skip it.
        /// </summary>
        private string m_value;

        /// <summary>
        /// Starts with empty strings rather than null so the string-splitting getters work on a new
        /// instance.
        /// </summary>
        public KeyData()
        {
            m_name = "";
            m_value = "";
        }
        /// <summary>
        /// Stores both strings as given, without escaping, so the value should already be in stored
        /// form (see ValueString).
        /// </summary>
        public KeyData(string name,string value)
        {
            m_name = name;
            m_value = value;
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        /// <summary>
        /// True only when the raw text is non-empty; a key whose value is "" still exists in its
        /// section but is left out when the section is written as text.
        /// </summary>
        public bool Valid
        {
            get
            {
                if (string.IsNullOrEmpty(m_value))
                    return false;
                return true;
            }
        }
        /// <summary>
        /// Keeps multi-line text on one line: the setter turns each CR LF pair into the four
        /// characters \r\n and the getter turns them back, so a two-line "a" CR LF "b" is stored as
        /// a\r\nb.
        /// </summary>
        public string ValueString
        {
            // Stored text that already holds the literal characters \r\n also comes back as a line
            // break here.
            get { return m_value.Replace("\\r\\n", "\r\n"); }
            set
            {
                // A null assignment stores an empty string, which makes the key not Valid.
                if (value == null)
                {
                    m_value = "";
                    return;
                }
                // Only CR LF pairs are escaped; a lone CR or LF is stored as is.
                m_value = value.Replace("\r\n", "\\r\\n");
            }
        }
        /// <summary>
        /// Parses with the current culture; text that is not an integer or overflows Int32, such as
        /// "12.5" or "abc", yields 0 because TryParse sets its output to zero on failure.
        /// </summary>
        public Int32 ValueInt32
        {
            get
            {
                Int32 value = 0;
                Int32.TryParse(m_value, out value);
                return value;
            }
            set { m_value = value.ToString(); }
        }
        /// <summary>
        /// Same lenient rule as ValueInt32, over the Int64 range.
        /// </summary>
        public Int64 ValueInt64
        {
            get
            {
                Int64 value = 0;
                Int64.TryParse(m_value, out value);
                return value;
            }
            set { m_value = value.ToString(); }
        }
        /// <summary>
        /// Unlike the comma-separated floating values, this parses and formats with the current
        /// culture; failed parsing gives 0.
        /// </summary>
        public double ValueDouble
        {
            get
            {
                double value = 0;
                double.TryParse(m_value, out value);
                return value;
            }
            set { m_value = value.ToString(); }
        }
        /// <summary>
        /// Same current-culture rule as ValueDouble, for float.
        /// </summary>
        public float ValueSingle
        {
            get
            {
                float value = 0;
                float.TryParse(m_value, out value);
                return value;
            }
            set { m_value = value.ToString(); }
        }
        /// <summary>
        /// Accepts "true" or "false" in any letter case, with surrounding whitespace; anything
        /// else, including "1", gives false. The setter writes "True" or "False".
        /// </summary>
        public bool ValueBoolean
        {
            get
            {
                bool value;
                bool.TryParse(m_value, out value);
                return value;
            }
            set { m_value = value.ToString(); }
        }
        /// <summary>
        /// Stored as "X,Y". With fewer than two non-empty parts the result is (0,0), and parts past
        /// the second are ignored; for example "10,,20,5" splits to 10, 20, 5 and gives (10,20).
        /// </summary>
        public Point ValuePoint
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                int x = 0;
                int y = 0;
                if (items.Length >= 2)
                {
                    Int32.TryParse(items[0], out x);
                    Int32.TryParse(items[1], out y);
                }

                return new Point(x, y);
            }
            set
            {
                m_value = string.Format("{0},{1}", value.X, value.Y);
            }
        }
        /// <summary>
        /// Parses each part as a double in the invariant culture, then narrows it to float.
        /// </summary>
        public PointF ValuePointF
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                double x = 0;
                double y = 0;
                if (items.Length >= 2)
                {
                    double.TryParse(items[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
                    double.TryParse(items[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
                }

                return new PointF((float)x, (float)y);
            }
            set
            {
                // Numbers are written and read in the invariant culture, so a culture that writes a
                // comma as decimal separator puts no extra commas here; the same holds for the other
                // comma-separated float and double values.
                m_value = string.Format(CultureInfo.InvariantCulture, "{0},{1}", value.X, value.Y);
            }
        }
        /// <summary>
        /// Needs at least four parts, X,Y,Width,Height; with three or fewer, every field is 0, not
        /// just the missing ones.
        /// </summary>
        public Rectangle ValueRectangle
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                int x = 0;
                int y = 0;
                int width = 0;
                int height = 0;
                if (items.Length >= 4)
                {
                    Int32.TryParse(items[0], out x);
                    Int32.TryParse(items[1], out y);
                    Int32.TryParse(items[2], out width);
                    Int32.TryParse(items[3], out height);
                }

                return new Rectangle(x, y, width, height);
            }
            set
            {
                m_value = string.Format("{0},{1},{2},{3}", value.X, value.Y, value.Width, value.Height);
            }
        }
        /// <summary>
        /// Same four-part layout as ValueRectangle, with each part parsed as a float in the
        /// invariant culture.
        /// </summary>
        public RectangleF ValueRectangleF
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                float x = 0;
                float y = 0;
                float width = 0;
                float height = 0;
                if (items.Length >= 4)
                {
                    float.TryParse(items[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
                    float.TryParse(items[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
                    float.TryParse(items[2], NumberStyles.Float, CultureInfo.InvariantCulture, out width);
                    float.TryParse(items[3], NumberStyles.Float, CultureInfo.InvariantCulture, out height);
                }

                return new RectangleF(x, y, width, height);
            }
            set
            {
                m_value = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", value.X, value.Y, value.Width, value.Height);
            }
        }
        /// <summary>
        /// Four parts are read as A,R,G,B and three as R,G,B with full opacity; any other count
        /// returns Color.Empty. Color.FromArgb throws when a component lies outside 0 to 255. For
        /// example "128,255,0,0" is half-transparent red and "255,0,0" is opaque red.
        /// </summary>
        public Color ValueColor
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                int a = 0;
                int r = 0;
                int g = 0;
                int b = 0;
                Color value = Color.Empty;

                if (items.Length >= 4)
                {
                    Int32.TryParse(items[0], out a);
                    Int32.TryParse(items[1], out r);
                    Int32.TryParse(items[2], out g);
                    Int32.TryParse(items[3], out b);
                    value = Color.FromArgb(a, r, g, b);
                }
                else if (items.Length == 3)
                {
                    Int32.TryParse(items[0], out r);
                    Int32.TryParse(items[1], out g);
                    Int32.TryParse(items[2], out b);
                    value = Color.FromArgb(r, g, b);
                }
                return value;
            }
            set
            {
                // Always writes all four parts, so a round trip takes the four-part branch;
                // Color.Empty is written as "0,0,0,0" and reads back as transparent black from
                // FromArgb, not as Color.Empty.
                m_value = string.Format("{0},{1},{2},{3}", value.A, value.R, value.G, value.B);
            }
        }
        /// <summary>
        /// Stored as "Width,Height"; fewer than two parts give a zero size.
        /// </summary>
        public Size ValueSize
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                int width = 0;
                int height = 0;
                if (items.Length >= 2)
                {
                    Int32.TryParse(items[0], out width);
                    Int32.TryParse(items[1], out height);
                }

                return new Size(width, height);
            }
            set
            {
                m_value = string.Format("{0},{1}", value.Width, value.Height);
            }
        }
        /// <summary>
        /// Same as ValueSize, with floats in the invariant culture.
        /// </summary>
        public SizeF ValueSizeF
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                float width = 0;
                float height = 0;
                if (items.Length >= 2)
                {
                    float.TryParse(items[0], NumberStyles.Float, CultureInfo.InvariantCulture, out width);
                    float.TryParse(items[1], NumberStyles.Float, CultureInfo.InvariantCulture, out height);
                }

                return new SizeF(width, height);
            }
            set
            {
                m_value = string.Format(CultureInfo.InvariantCulture, "{0},{1}", value.Width, value.Height);
            }
        }
        /// <summary>
        /// Parses and formats with the current culture; unparseable text yields DateTime.MinValue,
        /// the default TryParse leaves on failure.
        /// </summary>
        public DateTime ValueDateTime
        {
            get
            {
                DateTime value;
                DateTime.TryParse(m_value, out value);
                return value;
            }
            set { m_value = value.ToString(); }
        }
        /// <summary>
        /// Each element is written followed by a comma, so {1, 2, 3} becomes "1,2,3," and the
        /// trailing empty part is dropped on reading. An unparseable element becomes 0 in its own
        /// position. An empty array stores "", which makes the key not Valid, and it reads back as
        /// an empty array.
        /// </summary>
        public int [] ValueInt32Array
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                int length = items.Length;
                if (length > 0)
                {
                    int[] values = new int[length];
                    for (int i = 0; i < length; ++i)
                    {
                        Int32.TryParse(items[i], out values[i]);
                    }
                    return values;
                }
                else
                    return new int[0] { };
            }
            set
            {
                StringBuilder str = new StringBuilder();
                for(int i=0;i<value.Length;++i)
                {
                    str.Append(value[i].ToString()+",");
                }
                m_value = str.ToString();
            }
        }
        /// <summary>
        /// Same layout as ValueInt32Array; negative or non-numeric elements read as 0.
        /// </summary>
        public UInt32 [] ValueUInt32Array
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                int length = items.Length;
                if (length > 0)
                {
                    UInt32[] values = new UInt32[length];
                    for (int i = 0; i < length; ++i)
                    {
                        UInt32.TryParse(items[i], out values[i]);
                    }
                    return values;
                }
                else
                    return new UInt32[0] { };
            }
            set
            {
                StringBuilder str = new StringBuilder();
                for (int i = 0; i < value.Length; ++i)
                {
                    str.Append(value[i].ToString() + ",");
                }
                m_value = str.ToString();
            }
        }
        /// <summary>
        /// Same layout as ValueInt32Array, with Int64 elements.
        /// </summary>
        public Int64 [] ValueInt64Array
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                int length = items.Length;
                if (length > 0)
                {
                    Int64[] values = new Int64[length];
                    for (int i = 0; i < length; ++i)
                    {
                        Int64.TryParse(items[i], out values[i]);
                    }
                    return values;
                }
                else
                    return new Int64[0] { };
            }
            set
            {
                StringBuilder str = new StringBuilder();
                for (int i = 0; i < value.Length; ++i)
                {
                    str.Append(value[i].ToString() + ",");
                }
                m_value = str.ToString();
            }
        }
        /// <summary>
        /// Same layout as ValueInt32Array, with UInt64 elements.
        /// </summary>
        public UInt64 [] ValueUInt64Array
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                int length = items.Length;
                if (length > 0)
                {
                    UInt64[] values = new UInt64[length];
                    for (int i = 0; i < length; ++i)
                    {
                        UInt64.TryParse(items[i], out values[i]);
                    }
                    return values;
                }
                else
                    return new UInt64[0] { };
            }
            set
            {
                StringBuilder str = new StringBuilder();
                for (int i = 0; i < value.Length; ++i)
                {
                    str.Append(value[i].ToString() + ",");
                }
                m_value = str.ToString();
            }
        }
        /// <summary>
        /// Elements use the invariant culture both ways, so the decimal point never collides with
        /// the comma separator.
        /// </summary>
        public float [] ValueSingleArray
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                int length = items.Length;
                if (length > 0)
                {
                    float[] values = new float[length];
                    for (int i = 0; i < length; ++i)
                    {
                        float.TryParse(items[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
                    }
                    return values;
                }
                else
                    return new float[0] { };
            }
            set
            {
                StringBuilder str = new StringBuilder();
                for (int i = 0; i < value.Length; ++i)
                {
                    str.Append(value[i].ToString(CultureInfo.InvariantCulture) + ",");
                }
                m_value = str.ToString();
            }
        }
        /// <summary>
        /// Same invariant-culture layout as ValueSingleArray, with doubles.
        /// </summary>
        public double [] ValueDoubleArray
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                int length = items.Length;
                if (length > 0)
                {
                    double[] values = new double[length];
                    for (int i = 0; i < length; ++i)
                    {
                        double.TryParse(items[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
                    }
                    return values;
                }
                else
                    return new double[0] { };
            }
            set
            {
                StringBuilder str = new StringBuilder();
                for (int i = 0; i < value.Length; ++i)
                {
                    str.Append(value[i].ToString(CultureInfo.InvariantCulture) + ",");
                }
                m_value = str.ToString();
            }
        }
        /// <summary>
        /// Empty parts are dropped before trimming, so " a , ,b" splits to " a ", " ", "b" and
        /// returns "a", "", "b". An element that contains a comma comes back as several elements,
        /// and an empty element written by the setter disappears.
        /// </summary>
        public string [] ValueStringArray
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                for(int i=0;i<items.Length;++i)
                {
                    items[i] = items[i].Trim();
                }

                return items;
            }
            set
            {
                StringBuilder str = new StringBuilder();
                foreach (string val in value)
                {
                    str.Append(val + ",");
                }
                m_value = str.ToString();
            }
        }
        /// <summary>
        /// Coordinates are stored flat as "x1,y1,x2,y2,". The point count is the part count divided
        /// by two, so an odd last part is ignored: "1,2,3,4,5" gives (1,2) and (3,4). The index i
        /// &lt;&lt; 1 is 2*i, the position of the point's X part.
        /// </summary>
        public Point[] ValuePointArray
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                int count = items.Length / 2;
                Point[] points = new Point[count];
                // Each TryParse overwrites x and y, so a failed part gives 0 rather than the
                // previous point's value.
                int x = 0, y = 0;
                for (int i = 0; i < count; ++i)
                {
                    Int32.TryParse(items[i << 1], out x);
                    Int32.TryParse(items[(i << 1) + 1], out y);
                    points[i] = new Point(x, y);
                }
                return points;
            }
            set
            {
                StringBuilder str = new StringBuilder();
                foreach (Point pos in value)
                {
                    str.Append(pos.X.ToString() + "," + pos.Y.ToString() + ",");
                }
                m_value = str.ToString();
            }
        }
        /// <summary>
        /// Same flat layout as ValuePointArray, with floats in the invariant culture.
        /// </summary>
        public PointF[] ValuePointFArray
        {
            get
            {
                char[] separator = { ',' };
                string[] items = m_value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                int count = items.Length / 2;
                PointF[] points = new PointF[count];

                float x = 0f, y = 0f;
                for(int i = 0; i < count; ++i)
                {
                    
                    float.TryParse(items[i << 1], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
                    float.TryParse(items[(i << 1) + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
                    points[i] = new PointF(x, y);
                }
                return points;
            }
            set
            {
                StringBuilder str = new StringBuilder();
                foreach (PointF pos in value)
                {
                    str.Append(pos.X.ToString(CultureInfo.InvariantCulture) + "," + pos.Y.ToString(CultureInfo.InvariantCulture) + ",");
                }
                m_value = str.ToString();
            }
        }
        /// <summary>
        /// Copies name and value into a new instance, so edits to the copy do not change this key.
        /// </summary>
        public KeyData Clone()
        {
            return new KeyData(m_name, m_value);
        }
        /// <summary>
        /// Produces the line form "name = value" that SectionData.ToString writes.
        /// </summary>
        public override string ToString()
        {
            return m_name + " = " + m_value;
        }
        /// <summary>
        /// Passing false drops the spaces around the sign, giving "name=value".
        /// </summary>
        public string ToString(bool apart_equal_sign)
        {
            if (apart_equal_sign)
                return m_name + " = " + m_value;
            else
                return m_name + "=" + m_value;
        }
    }
    /// <summary>
    /// Ordered list of keys with no name check of its own; uniqueness by name is kept by
    /// SectionData.AddKey, not here.
    /// </summary>
    public class KeyCollection:Collection<KeyData>
    {
        public KeyCollection() : base() { }
    }
}
