/*
 * Maps enum type T to and from a byte, and From throws OverflowException when the underlying value
 * exceeds 255.
 */
using System;

namespace Toolkit.Cast
{
	public class CastEnumByte<T> : CastConverter<T, byte> where T : struct
	{
		public override byte From(object Context, T value) { return Convert.ToByte(value); }
		public override T To(object Context, byte value) { return (T)Enum.ToObject(typeof(T), value); }
	}
}
