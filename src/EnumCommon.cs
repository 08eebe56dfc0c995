/*
 * Generic enum parsing over Enum.Parse, ignoring case unless told otherwise; TryParse turns any
 * exception from parsing into a false result.
 */
using System;

public static class EnumCommon
{
	public static T Parse<T>( string value )
	{
		return Parse<T>( value, true );
	}
	
	public static T Parse<T>( string value, bool ignoreCase )
	{
		return (T)Enum.Parse( typeof(T), value, ignoreCase );
	}

	public static bool TryParse<T>( string value, out T result )
	{
		return TryParse<T>( value, true, out result );
	}

	public static bool TryParse<T>( string value, bool ignoreCase, out T result )
	{
		try
		{
			result = Parse<T>( value, ignoreCase );
			return true;
		}
		catch
		{
			// Covers null, empty and unknown names, and a T that is not an enum.
			result = default( T );
			return false;
		}
	}
}
