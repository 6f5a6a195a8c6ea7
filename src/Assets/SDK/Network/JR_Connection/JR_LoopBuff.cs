/*
 * Fixed-size circular byte queue: put_data appends bytes and get_data removes them in the same
 * order. When a span runs past the array end, each copies it in two pieces. write_p and read_p
 * only ever grow, so their difference is the byte count held, and their masked values are array
 * positions.
 */
using System;
using UnityEngine;
namespace TaltaNex.Network
{
	internal class JR_LoopBuff
	{
		private int buffer_size;
		private byte[] circle_buffer;
		private int write_p;
		private int read_p;
		
		public JR_LoopBuff (int buf_size)
		{
			buffer_size = buf_size;
			write_p = 0;
			read_p = 0;
			
			circle_buffer = new byte[buffer_size];
		}
		public void clear ()
		{
			write_p = 0;
			read_p = 0;
		}
		public int available ()
		{
			return buffer_size - (write_p - read_p);
		}
		public int used ()
		{
			return write_p - read_p;
		}
		public int put_data (byte[] buffer, int len)
		{
			len = _min (len, buffer_size - write_p + read_p);
			
			// Masking with buffer_size - 1 acts as modulo only for a power-of-two size. Example:
			// size 8, write_p 6, read_p 2, len 5: free space clamps len to 4 and l = 2, so two
			// bytes go to index 6 and two to index 0.
			int l = _min (len, buffer_size - ((write_p) & (buffer_size - 1)));
			Array.Copy (buffer, 0, circle_buffer, (write_p) & (buffer_size - 1), l);
			Array.Copy (buffer, l, circle_buffer, 0, (len - l));
			
			write_p += len;
			return len;
		}
		public int get_data (ref byte[] buffer, int len)
		{
			len = _min (len, write_p - read_p);
			
			int l = _min (len, buffer_size - ((read_p) & (buffer_size - 1)));
			Array.Copy (circle_buffer, (read_p) & (buffer_size - 1), buffer, 0, l);
			Array.Copy (circle_buffer, 0, buffer, l, (len - l));
			
			read_p += len;
			return len;
		}
		
		protected int _max (int a, int b)
		{
			return max (a, b);
		}
		protected int _min (int a, int b)
		{
			return min (a, b);
		}
		protected static int min (int a, int b)
		{
			if (a < b) {
				return a;
			}
			return b;
		}
		protected static int max (int a, int b)
		{
			if (a > b) {
				return a;
			}
			return b;
		}
	}
}
