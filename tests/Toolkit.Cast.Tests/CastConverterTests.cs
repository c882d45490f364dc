/*
 * Tests the static CastConverter registry. Covered: default and custom-format DateTime parsing and
 * formatting, the exception for an unregistered type pair, assembly scanning, explicit enum
 * converters to string, byte and int, first-registration-wins, and CastStringDateTime's
 * TypeConverter members. Registrations persist across tests, so a test that expects a pair to be
 * missing depends on no earlier test having registered it.
 */
using System;
using Xunit;

namespace Toolkit.Cast.Tests
{
	public enum Color { Red, Green, Blue }
	public enum Size { Small, Large }
	/// <summary>
	/// Byte-backed, with High = 200 so the byte and int casts below handle a value above 127.
	/// </summary>
	public enum Level : byte { Low = 1, High = 200 }
	public enum Shape { Round, Square }

	/// <summary>
	/// This concrete subclass lives in the test assembly, so the assembly scan registers it and
	/// enables Color/int casts both ways.
	/// </summary>
	public class CastColorInt : CastEnumInt<Color> { }

	public class CastConverterTests
	{
		[Fact]
		public void StringToDateTime()
		{
			Assert.Equal(new DateTime(2026, 12, 10, 20, 3, 48), CastConverter.Cast<string, DateTime>(null, "2026-12-10 20:03:48Z"));
			Assert.Equal(new DateTime(2026, 12, 10), CastConverter.Cast<string, DateTime>("dd/MM/yyyy", "10/12/2026"));
			// An empty string yields DateTime.MinValue instead of throwing, but text that can't be
			// parsed still raises FormatException.
			Assert.Equal(DateTime.MinValue, CastConverter.Cast<string, DateTime>(null, ""));
			Assert.Throws<FormatException>(() => CastConverter.Cast<string, DateTime>(null, "not a date"));
		}

		[Fact]
		public void DateTimeToStringThroughReverse()
		{
			DateTime date = new DateTime(2026, 12, 10, 20, 3, 48);
			// A null format produces the same text the default parse accepts, so the two
			// directions round-trip.
			Assert.Equal("2026-12-10 20:03:48Z", CastConverter.Cast<DateTime, string>(null, date));
			Assert.Equal("10/12/2026", CastConverter.Cast<DateTime, string>("dd/MM/yyyy", date));
		}

		[Fact]
		public void MissingConverterThrows()
		{
			NotImplementedException e = Assert.Throws<NotImplementedException>(() => CastConverter.Cast<int, Guid>(null, 1));
			// The message names both CLR types of the missing pair.
			Assert.Contains("System.Int32", e.Message);
			Assert.Contains("System.Guid", e.Message);
		}

		[Fact]
		public void RegisterAssemblyFindsCallerConverter()
		{
			// This test needs the shared registry to have no Color/int converter yet.
			Assert.Throws<NotImplementedException>(() => CastConverter.Cast<Color, int>(null, Color.Blue));
			CastConverter.RegisterAssembly(typeof(CastConverterTests).Assembly);
			// Blue is the third member, so its value is 2, and 1 maps back to Green.
			Assert.Equal(2, CastConverter.Cast<Color, int>(null, Color.Blue));
			Assert.Equal(Color.Green, CastConverter.Cast<int, Color>(null, 1));
		}

		[Fact]
		public void RegisterEnumString()
		{
			CastConverter.Register(new CastEnumString<Size>());
			Assert.Equal("Large", CastConverter.Cast<Size, string>(null, Size.Large));
			Assert.Equal(Size.Small, CastConverter.Cast<string, Size>(null, "Small"));
			Assert.Throws<ArgumentException>(() => CastConverter.Cast<string, Size>(null, "Huge"));
		}

		[Fact]
		public void RegisterEnumByte()
		{
			CastConverter.Register(new CastEnumByte<Level>());
			Assert.Equal((byte)200, CastConverter.Cast<Level, byte>(null, Level.High));
			Assert.Equal(Level.Low, CastConverter.Cast<byte, Level>(null, 1));
			CastConverter.Register(new CastEnumByte<Color>());
			Assert.Equal((byte)2, CastConverter.Cast<Color, byte>(null, Color.Blue));
			CastConverter.Register(new CastEnumInt<Level>());
			Assert.Equal(200, CastConverter.Cast<Level, int>(null, Level.High));
		}

		[Fact]
		public void RegisterKeepsFirstConverter()
		{
			CastEnumInt<Shape> first = new CastEnumInt<Shape>();
			CastConverter.Register(first);
			CastConverter.Register(new CastEnumInt<Shape>());
			// The second registration is ignored, and CastFrom still returns the first instance.
			Assert.Same(first, CastConverter.CastFrom<Shape, int>());
		}

		[Fact]
		public void TypeConverterOnStringDateTime()
		{
			CastStringDateTime converter = new CastStringDateTime();
			DateTime date = new DateTime(2026, 12, 10, 20, 3, 48);
			Assert.True(converter.CanConvertFrom(typeof(string)));
			Assert.Equal(date, converter.ConvertFrom("2026-12-10 20:03:48Z"));
			Assert.True(converter.CanConvertTo(typeof(string)));
			// The converter targets only string, so a request to convert to DateTime is refused.
			Assert.False(converter.CanConvertTo(typeof(DateTime)));
			Assert.Equal("2026-12-10 20:03:48Z", converter.ConvertTo(date, typeof(string)));
		}
	}
}
