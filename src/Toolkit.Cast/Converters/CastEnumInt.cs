/*
 * Maps enum type T to and from an int, and To also accepts numbers that have no named member.
 */
using System;

namespace Toolkit.Cast
{
	public class CastEnumInt<T> : CastConverter<T, int> where T : struct
	{
		public override int From(object Context, T value) { return Convert.ToInt32(value); }
		public override T To(object Context, int value) { return (T)Enum.ToObject(typeof(T), value); }
	}
}
