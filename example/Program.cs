/*
 * Shows the static CastConverter in use: it parses a DateTime with the default format, formats it
 * back with a custom pattern, then registers a string converter for Fruit and casts in both
 * directions.
 */
using System;
using Toolkit.Cast;

namespace Example
{
	public enum Fruit { Apple, Pear }

	public static class Program
	{
		public static void Main()
		{
			DateTime date = CastConverter.Cast<string, DateTime>(null, "2026-12-10 20:03:48Z");
			Console.WriteLine("string to DateTime: " + date.ToString("O"));
			Console.WriteLine("DateTime to string: " + CastConverter.Cast<DateTime, string>("dd/MM/yyyy", date));

			CastConverter.Register(new CastEnumString<Fruit>());
			Console.WriteLine("Fruit to string: " + CastConverter.Cast<Fruit, string>(null, Fruit.Pear));
			Console.WriteLine("string to Fruit: " + CastConverter.Cast<string, Fruit>(null, "Apple"));
		}
	}
}
