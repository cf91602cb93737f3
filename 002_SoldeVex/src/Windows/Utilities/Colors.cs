using System;
using System.Drawing;

namespace SoldeVex.Windows.Utilities {
    public static class Colors {

        /// <summary>
        /// this returns the string representation of the given color.
        /// the string is alpha, green, blue and red with two hexadecimal digits each. 
        /// </summary>

        public static string ToString(Color color) {
            // The channel order is A, G, B, R rather than ARGB, and ToColor reads the same order.
            // Example: opaque pure red gives "ff0000ff".
            return string.Format("{0:x2}{1:x2}{2:x2}{3:x2}", color.A, color.G, color.B, color.R);
        }

        /// <summary>
        /// this returns the string representation of the given alpha, green, blue and red values. See above for details.
        /// </summary>
        public static string ToString(byte colorA, byte colorG, byte colorB, byte colorR) {
            return string.Format("{0:x2}{1:x2}{2:x2}{3:x2}", colorA, colorG, colorB, colorR);
        }

        /// <summary>
        /// this converts the given color string to a color object.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static Color ToColor(string s) {

            return ToColor(s, Color.White);
        }

        /// <summary>
        /// See ToColor(string s)
        /// </summary>
        public static Color ToColor(string s, Color defaultColor) {
            if (s != null) {
                // Text like "Color [Red]", as produced by Color.ToString, splits into three parts,
                // and the middle part is taken as a known colour name.
                string[] strings = s.Split("[]".ToCharArray());
                if (strings.Length == 3)
                    return Color.FromName(strings[1]);

                else if (s.Length == 8) {
                    strings = new string[4];
                    for (int i = 0; i < strings.Length; i++) strings[i] = s.Substring(i * 2, 2);
                    int A = Convert.ToInt32(strings[0], 16);
                    int G = Convert.ToInt32(strings[1], 16);
                    int B = Convert.ToInt32(strings[2], 16);
                    int R = Convert.ToInt32(strings[3], 16);

                    return Color.FromArgb(A, R, G, B);
                }
            }

            return defaultColor;
        }
    }
}
