/*
 * Declares the type pair used to register converters, plus typed, context-taking and
 * object-argument conversions in both directions.
 */
using System;

namespace Toolkit.Cast
{
	public interface ICastConverter
	{
		Type FromType { get; }
		Type ToType { get; }
	}

	public interface ICastConverter<TFrom, TTo> : ICastConverter
	{
		TTo From(object Context, TFrom value);
		TTo From(TFrom value);
		TTo From(object value);
		TFrom To(object Context, TTo value);
		TFrom To(TTo value);
		TFrom To(object value);
	}
}
