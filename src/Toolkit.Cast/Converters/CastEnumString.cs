/*
 * Maps enum type T to its member name and back, and Enum.Parse also accepts numeric strings.
 */
using System;

namespace Toolkit.Cast
{
	public class CastEnumString<T> : CastConverter<T, string> where T : struct
	{
		public override string From(object Context, T value) { return value.ToString(); }
		public override T To(object Context, string value) { return (T)Enum.Parse(typeof(T), value); }
	}
}
