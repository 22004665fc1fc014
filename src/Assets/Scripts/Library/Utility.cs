/*
 * Converts between DateTime and whole Unix seconds, turning local times to UTC first; Floor rounds
 * pre-epoch times down, so -0.5 seconds gives -1.
 */
using System;

namespace PelbeLor.Library {
	public static class Utility {
		private static readonly DateTime m_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static int ConvertToUnixTimestamp(DateTime date) {
			return (int)Math.Floor((date.ToUniversalTime() - m_epoch).TotalSeconds);
		}

		public static DateTime ConvertFromUnixTimestamp(int timestamp) {
			return m_epoch.AddSeconds(timestamp);
		}
	}
}
