/*
 * Formats a Unity Color as a #RRGGBB string and ignores alpha.
 */
using UnityEngine;

namespace CyraTo.Common {
    
    public static class Extra {

        public static string GetColorConversion(Color _color) {
            return "#" + toHEX(_color.r) + toHEX(_color.g) + toHEX(_color.b);
        }

        private static string toHEX(float x) {
            string str = "0123456789ABCDEF";
            x *= 255;
            // The byte cast truncates, so 0.5 becomes 127.5, then 127, giving 7F.
            return str[(byte)x / 16] + "" + str[(byte)x % 16];
        }

    }

}
