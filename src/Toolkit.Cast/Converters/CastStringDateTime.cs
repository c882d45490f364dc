/*
 * Converts between strings and DateTime using an exact format. The format comes from a non-empty
 * string context, or otherwise from the current culture's universal sortable pattern.
 */
using System;
using System.Globalization;
using System.Threading;

namespace Toolkit.Cast
{
	public class CastStringDateTime : CastConverter<string, DateTime>
	{
		public override DateTime From(object Context, string value)
		{
			string fDef = (Context is string && !string.IsNullOrEmpty((string)Context)) ? Context.ToString() : Thread.CurrentThread.CurrentCulture.DateTimeFormat.UniversalSortableDateTimePattern;
			// Null or empty input is replaced by DateTime.MinValue rendered in the same format.
			// With the default pattern, parsing then returns MinValue instead of throwing.
			string val = !string.IsNullOrEmpty(value) ? value : DateTime.MinValue.ToString(fDef, CultureInfo.InvariantCulture);
			return DateTime.ParseExact(val, fDef, CultureInfo.InvariantCulture);
		}

		public override string To(object Context, DateTime value)
		{
			string fDef = (Context is string && !string.IsNullOrEmpty((string)Context)) ? Context.ToString() : Thread.CurrentThread.CurrentCulture.DateTimeFormat.UniversalSortableDateTimePattern;
			return value.ToString(fDef, CultureInfo.InvariantCulture);
		}
	}
}
