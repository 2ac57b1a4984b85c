/*
 * Maps a palette index to an int colour value taken from a fixed table of 57 entries. The lowest
 * and third bytes of the entry are swapped before it is returned. Borders and Interior use the
 * result to set colour properties.
 */
using System;
using System.Text;

namespace Lanrinix.ExcelConnector.OO
{
    static class Colors
    {
        /// <summary>
        /// With 57 entries, index 60 picks entry 3.
        /// </summary>
        public static int Item(int Index)
        {
            // The index wraps modulo the table length; a negative index gives a negative
            // remainder and throws.
            byte[] bytes = BitConverter.GetBytes(item[Index % item.Length]);
            // On a little-endian machine bytes[0] is the low byte, so swapping it with bytes[2]
            // turns 0x123456 into 0x563412, while bytes[3] stays zero.
            byte lowest = bytes[0];
            bytes[0] = bytes[2];
            bytes[2] = lowest;
            return BitConverter.ToInt32(bytes, 0);
        }

        private static int[] item = new int[] {
            0xFFFFFF,
            0x000000,
            0xFFFFFF,
            0x0000FF,
            0x00FF00,
            0xFF0000,
            0x00FFFF,
            0xFF00FF,
            0xFFFF00,
            0x000080,
            0x008000,
            0x800000,
            0x008080,
            0x800080,
            0x808000,
            0xC0C0C0,
            0x808080,
            0xFF9999,
            0x663399,
            0xCCFFFF,
            0xFFFFCC,
            0x660066,
            0x8080FF,
            0xCC6600,
            0xFFCCCC,
            0x800000,
            0xFF00FF,
            0x00FFFF,
            0xFFFF00,
            0x800080,
            0x000080,
            0x808000,
            0xFF0000,
            0xFFCC00,
            0xFFFFCC,
            0xCCFFCC,
            0x99FFFF,
            0xFFCC99,
            0xCC99FF,
            0xFF99CC,
            0x99CCFF,
            0xFF6633,
            0xCCCC33,
            0x00CC99,
            0x00CCFF,
            0x0099FF,
            0x0066FF,
            0x996666,
            0x969696,
            0x663300,
            0x669933,
            0x003300,
            0x003333,
            0x003399,
            0x663399,
            0x993333,
            0x333333
        };
    }
}
