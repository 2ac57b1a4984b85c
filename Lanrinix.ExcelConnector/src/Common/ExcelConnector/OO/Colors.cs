/*
 * Converts a palette index into an integer colour value, as used by the Calc Interior's ColorIndex
 * setter. The lookup is a fixed table followed by a byte swap.
 */
using System;
using System.Text;

namespace Lanrinix.Common.ExcelConnector.OO {
	static class Colors {
		/// <summary>
		/// 57 entries indexed from 0; Item reduces any index modulo this length.
		/// </summary>
		private static int[] _Item = {
0xffffff,//0
0x000000,//1

0xffffff,//2
0xFF,//3
0xFF00,//4
0xFF0000,//5
0xFFFF,//6
0xFF00FF,//7
0xFFFF00,//8
0x000080,//9
0x008000,//10
0x800000,//11
0x008080,//12
0x800080,//13
0x808000,//14
0xC0C0C0,//15
0x808080,//16
0xFF9999,//17

0x663399,//18
0xCCFFFF,//19
0xFFFFCC,//20
0x660066,//21
0x8080FF,//22
0xCC6600,//23
0xFFCCCC,//24
0x800000,//25
0xFF00FF,//26
0x00FFFF,//27
0xFFFF00,//28
0x800080,//29
0x000080,//30
0x808000,//31
0xFF0000,//32
0xFFCC00,//33
0xFFFFCC,//34
0xCCFFCC,//35
0x99FFFF,//36
0xFFCC99,//37
0xCC99FF,//38
0xFF99CC,//39
0x99CCFF,//40
0xFF6633,//41
0xCCCC33,//42
0x00CC99,//43
0x00CCFF,//44
0x0099FF,//45
0x0066FF,//46
0x996666,//47
0x969696,//48
0x663300,//49
0x669933,//50
0x003300,//51
0x003333,//52
0x003399,//53
0x663399,//54
0x993333,//55
0x333333
		};

		public static int Item(int Index) {
			// Modulo makes large indices wrap around, so 58 gives entry 1; a negative index leaves
			// a negative remainder and throws.
			byte[] col = BitConverter.GetBytes(_Item[Index % _Item.Length]);
			// Swaps the first and third bytes of the four, which on a little-endian machine
			// reverses the order of the low three bytes: 0x123456 becomes 0x563412. The top byte
			// stays as it was.
			byte t = col[0];
			col[0] = col[2];
			col[2] = t;
			return BitConverter.ToInt32(col, 0);
		}
	}
}
