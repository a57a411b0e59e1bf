using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;


namespace solrilin.locators.common.hardware {

	#region Firmware
	internal class Firmware {

		#region Constants
		public const uint BYTES_PER_LINE = 0x10;
		public const string NEWLINE = "\r\n";

		/// <summary>
		/// Keyed by start address, so Segments always lists segments in ascending address order.
		/// The lookups and ToString rely on that order. Adding a second segment at the same address
		/// throws ArgumentException.
		/// </summary>
		private SortedList<uint, Segment> _segments;
		#endregion


		#region Constructors
		public Firmware(string firmware) {

			_segments = new SortedList<uint, Segment>();

			// Traverse the firmware and break it up into individual segments
			traverse(firmware);
		}
		#endregion


		#region Properties
		public IList<Segment> Segments {
			get { return _segments.Values; }
		}
		#endregion


		#region Methods

		/// <summary>
		/// Reads count bytes from memoryAddress on, recursing into the next segment when the run
		/// passes the end of one. Example: with segments at 0x100 (4 bytes) and 0x104, reading 4
		/// bytes from 0x102 takes 2 from the first and then recurses at 0x104 for 2. Throws
		/// IndexOutOfRangeException when no segment holds the address, also where a run reaches a gap.
		/// </summary>
		public byte[] readMemorySegment(uint memoryAddress, uint count) {

			Segment segment = null;
			foreach (Segment s in this.Segments) {
				if (s.MemoryAddress <= memoryAddress) {
					segment = s;
				}
			}

			if (segment == null || (memoryAddress - segment.MemoryAddress) >= segment.Data.Length) {
				throw new IndexOutOfRangeException();
			}

			// determine the offset into this segment's data
			uint offset = memoryAddress - segment.MemoryAddress;

			// Determine the number of bytes to read
			uint count1 = (uint)Math.Min(count, (segment.Data.Length - offset));
			byte[] data = new byte[count1];

			// Copy part of the segment's data into the receive buffer
			for (uint i = 0; i < count1; i++) {
				data[i] = segment.Data[offset + i];
			}

			// Determine if there are more bytes to be read in subsequent segments
			uint count2 = count - count1;

			if (count2 > 0) {
				// Create our new starting address
				uint addr = memoryAddress + count1;

				// Read the rest of the data
				data = data.Concat<byte>(readMemorySegment(addr, count2)).ToArray();
			}

			return data;
			}

		/// <summary>
		/// Same segment walk as readMemorySegment, but overwrites in place. Any Segment or Data
		/// array already handed out sees the change.
		/// </summary>
		public void writeMemorySegment(uint memoryAddress, byte[] newData) {

			Segment segment = null;
			foreach (Segment s in this.Segments) {
				// Note that this will stop at the Segment with the highest address <= memoryAddress (i.e., the greatest lower bound)
				if (s.MemoryAddress <= memoryAddress) {
					segment = s;
				}
			}

			if (segment == null || (memoryAddress - segment.MemoryAddress) >= segment.Data.Length) {
				throw new IndexOutOfRangeException();
			}

			// Determine the offset into this segment's data to begin writing
			uint offset = memoryAddress - segment.MemoryAddress;

			// Determine the number of bytes to write
			uint count1 = (uint)Math.Min(newData.Length, (segment.Data.Length - offset));

			// Overwrite the segment's data
			for (uint i = 0; i < count1; i++) {
				segment.Data[offset + i] = newData[i];
			}

			// Determine if there are still bytes to write into subsequent segments
			uint count2 = (uint)(newData.Length - count1);
			if (count2 > 0) {
				// Create our new starting address
				uint addr = memoryAddress + count1;

				// Create the new byte array
				byte[] newData2 = new byte[count2];
				Array.Copy(newData, count1, newData2, 0, count2);

				// Write the rest of the data
				writeMemorySegment(addr, newData2);
			}


		}

		private void traverse(string firmware) {
			// Tracks the memory address for a segment
			uint memoryAddress = uint.MaxValue;

			// Each byte takes two hex characters, so half the text length is an upper bound. The
			// buffer is reused for every segment, and addSegment copies out only the first count
			// bytes.
			byte[] buffer = new byte[firmware.Length / 2];	// # of hex chars / 2 = worst case # of bytes
			uint count = 0;
			char[] byteChars = new char[2] { ' ', ' ' };
			uint found = 0;

			using (StringReader sr = new StringReader(firmware)) {
				string line = null;

				// Read the hex file a line at a time
				while ((line = sr.ReadLine()) != null) {
					
					// The first line always counts as an address line, whatever its first
					// character, because memoryAddress starts at uint.MaxValue.
					if ((memoryAddress == uint.MaxValue) || line.StartsWith("@")) {
						// Only save the segment if it contains data
						if (count > 0) {
							addSegment(memoryAddress, buffer, count);
							count = 0;
						}
						
						// Now start working on the next segment
						memoryAddress = (uint)int.Parse(line.Substring(1), System.Globalization.NumberStyles.HexNumber);
					} else if (line.StartsWith("q") || line.StartsWith("Q")) {
						// A segment is stored only when the next "@" or "q" line is reached, so
						// data after the last address line is kept only if a "q" line follows.
						// Lines after "q" are ignored.
						if( count > 0)
							addSegment(memoryAddress, buffer, count);
						count = 0;
						break;
					} else {
						using (StringReader l = new StringReader(line + " ")) {
							int ch;
							while ((ch = l.Read()) != -1) {
								if ( char.IsWhiteSpace((char)ch) ) {
									if (found > 0) {
										// A pair is converted only when whitespace follows it.
										// getSegmentHex writes a space after every byte, so its
										// own output parses back.
										buffer[count++] = (byte)int.Parse(new string(byteChars), System.Globalization.NumberStyles.HexNumber);
										byteChars[0] = ' ';
										byteChars[1] = ' ';
										found = 0;
									}
								} else {
									byteChars[found] = (char)ch;
									found++;
								}
							}
						}
					}
					
				}
			}
		}

		private void addSegment(uint memoryAddress, byte[] buffer, uint count) {
			Segment s = new Segment();
			s.MemoryAddress = memoryAddress;
			s.Data = new byte[count];
			Array.Copy(buffer, 0, s.Data, 0, count);
			
			_segments.Add(memoryAddress, s);
		}

		/// <summary>
		/// Needs an exact segment start address; any other address throws KeyNotFoundException.
		/// </summary>
		protected Segment getSegment(uint memoryAddress) {
			return _segments[memoryAddress];
		}

		/// <summary>
		/// Produces the same format traverse reads, so the output can be parsed back into an equal
		/// Firmware.
		/// </summary>
		public override string ToString() {
			StringBuilder firmwareHex = new StringBuilder();

			// Make sure to iterate through Segments using MemoryAddresses in increasing order
			foreach (Segment segment in this.Segments) {
				firmwareHex.Append(getSegmentHex(segment));
			}
			
			// Lastly, print a 'q' to mark the end of output
			firmwareHex.Append('q');

			return firmwareHex.ToString();
		}

		protected string getSegmentHex(Segment segment) {
			StringBuilder sb = new StringBuilder();

			// The address is lower-case hex, at least 4 digits. Data bytes are upper case,
			// BYTES_PER_LINE (16) per line.
			sb.Append('@'.ToString() + string.Format("{0:x4}", segment.MemoryAddress));
			sb.Append(NEWLINE);
			for (int i = 0; i < segment.Data.Length; ) {
				for (uint j = 0; (j < BYTES_PER_LINE) && (i < segment.Data.Length); ++i, ++j) {
					sb.Append(string.Format("{0:x2}", segment.Data[i]).ToUpper());
					sb.Append(' ');
				}
				
				sb.Append(NEWLINE);
			}

			return sb.ToString();
		}

		#endregion


		#region Classes
		public class Segment {

			#region Properties
			private uint _memoryAddress;
			public uint MemoryAddress {
				get { return _memoryAddress; }
				set { _memoryAddress = value; }
			}

			private byte[] _data;
			public byte[] Data {
				get { return _data; }
				set { _data = value; }
			}
			#endregion

			// From the Locator DCS
			public ushort CRC() {
				ushort result = 0xFFFF;

				foreach (byte b in _data) {
					/* XOR-in the next input byte into the MSB of the current CRC, and
					 * shift the CRC register left by one.  This is equivalent to dividing
					 * (CRC * x^8 + NextByte) by the CRC polynomial, so the output value is
					 * the 16-bit remainder of this polynomial division. */
				ushort temp = (ushort)((result >> 8) ^ b & 0xFF);
				/* XOR-out the next partial product that accumulates into the CRC. */
				temp ^= (ushort)(temp >> 4);
					// & binds before ^, so temp above is (result >> 8) ^ b, which always fits in 8
					// bits.
					result = (ushort)(result << 8 ^ (temp << 12));
					result ^= (ushort)(temp << 5);
					result ^= temp;
				}
				return result;
			}
		}
		#endregion
	}
	#endregion
}
