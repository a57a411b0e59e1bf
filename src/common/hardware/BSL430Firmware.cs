using System.Text;

namespace solrilin.locators.common.hardware {
	/// <summary>
	/// The constructor throws IndexOutOfRangeException if no segment of the image holds
	/// 0xFFFE. It snapshots the two bytes there so revertResetVector can put them back after
	/// clearResetVector.
	/// </summary>
	internal class BSL430Firmware : Firmware {

		#region Members
		private static byte[] CLEAR_RESET_VECTOR_VALUE = new byte[] { 0xFF, 0xFF };
		private byte[] _originalPassword;

		#endregion


		#region Constructors
		public BSL430Firmware(string firmware)
			: base(firmware) {

			_originalPassword = readMemorySegment(0xFFFE, 0x2);
		}

		#endregion


		#region Methods

		public void clearResetVector() {

			// Overwrite the password at 0xFFFE with 0xFFFF
			writeMemorySegment(0xFFFE, CLEAR_RESET_VECTOR_VALUE);

		}

		public void revertResetVector() {

			// Restore the old password that was at 0xFFFE
			writeMemorySegment(0xFFFE, _originalPassword);
		}

		/// <summary>
		/// Needs a segment that starts exactly at 0xFFFE.
		/// </summary>
		public string getResetVectorSegmentHex() {

			StringBuilder sb = new StringBuilder();
			sb.Append(getSegmentHex(getSegment(0xFFFE)));
			sb.Append('q');

			return sb.ToString();
		}
		#endregion
	}
}
