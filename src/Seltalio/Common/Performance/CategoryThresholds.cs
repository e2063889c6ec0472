/*
 * Four float threshold fields, plus a six-level GPU category enum starting at Unknown.
 */
namespace Seltalio.Common.Performance {

	using System;

	public struct CategoryThresholds {
		public Single	low;
		public Single	medium;
		public Single	high;
		public Single	extreme;
	}

	public enum GPUCategory {
		Unknown,
		VeryLow,
		Low,
		Medium,
		High,
		Extreme,
	}
}
