/*
 * Keeps a two-level lookup from source type to target type to converter, filled by scanning
 * assemblies or by explicit registration. The static constructor scans this assembly before any
 * lookup can run. Cast first tries a TFrom-to-TTo converter, then falls back to the To method of a
 * TTo-to-TFrom converter. The generic base class gives every converter typed and object-argument
 * entry points and hooks it into the TypeConverter model.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Toolkit.Cast
{
	public static class CastConverter
	{
		/// <summary>
		/// Outer key is the source Type; each value is an inner Hashtable keyed by target Type that
		/// holds the converter.
		/// </summary>
		private static Hashtable HashFrom = new Hashtable();

		static CastConverter()
		{
			RegisterAssembly(typeof(CastConverter).Assembly);
		}

		public static void RegisterAssembly(Assembly assembly)
		{
			foreach (Type t in assembly.GetTypes())
			{
				// Generic classes such as CastEnumInt<T> are skipped because they cannot be
				// created without a type argument, so closed instances of them have to be passed
				// to Register directly.
				if (t.IsClass && !t.IsGenericType && t != typeof(CastConverter<,>) && t.GetInterfaces().Contains(typeof(ICastConverter)))
				{
					ICastConverter c = (ICastConverter)Activator.CreateInstance(t);
					// Register is generic, so it is closed over the converter's own FromType and
					// ToType and then invoked through reflection.
					MethodInfo mi = typeof(CastConverter).GetMethod("Register").MakeGenericMethod(new[] { c.FromType, c.ToType });
					mi.Invoke(null, new[] { c });
				}
			}
		}

		public static void Register<TFrom, TTo>(CastConverter<TFrom, TTo> converter)
		{
			if (!HashFrom.ContainsKey(typeof(TFrom))) HashFrom.Add(typeof(TFrom), new Hashtable());
			Hashtable hashConvert = (Hashtable)HashFrom[typeof(TFrom)];
			// The first converter registered for a pair is kept, and later ones for the same pair
			// are silently ignored.
			if (!hashConvert.ContainsKey(typeof(TTo))) hashConvert.Add(typeof(TTo), converter);
		}

		public static TTo Cast<TFrom, TTo>(object context, TFrom value)
		{
			CastConverter<TFrom, TTo> convert = CastFrom<TFrom, TTo>();
			if (convert != null) return convert.From(context, value);

			CastConverter<TTo, TFrom> reverse = CastFrom<TTo, TFrom>();
			if (reverse != null) return reverse.To(context, value);

			throw new NotImplementedException(string.Format(CultureInfo.CurrentCulture, "Converter {0} {1} missing", typeof(TFrom), typeof(TTo)));
		}

		public static CastConverter<TFrom, TTo> CastFrom<TFrom, TTo>()
		{
			if (!HashFrom.ContainsKey(typeof(TFrom))) return null;
			Hashtable hashConvert = (Hashtable)HashFrom[typeof(TFrom)];
			if (!hashConvert.ContainsKey(typeof(TTo))) return null;
			return (CastConverter<TFrom, TTo>)hashConvert[typeof(TTo)];
		}
	}

	public abstract class CastConverter<TFrom, TTo> : TypeConverter, ICastConverter<TFrom, TTo>
	{
		#region ICastConverter
		public Type FromType { get { return typeof(TFrom); } }
		public Type ToType { get { return typeof(TTo); } }
		#endregion

		#region ICastConverter<TFrom, TTo>
		public TTo From(TFrom value) { return From(null, value); }
		public TTo From(object value) { return From(null, (TFrom)value); }
		public TFrom To(TTo value) { return To(null, value); }
		public TFrom To(object value) { return To(null, (TTo)value); }
		public abstract TTo From(object Context, TFrom value);
		public abstract TFrom To(object Context, TTo value);
		#endregion

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(TFrom); }
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) { return destinationType == typeof(TFrom); }
		/// <summary>
		/// The context handed to From is an anonymous object rather than a string, so
		/// CastStringDateTime falls back to its default pattern on this path.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) { return From(new { context, culture }, (TFrom)value); }
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) { return To(new { context, culture, destinationType }, (TTo)value); }
	}
}
