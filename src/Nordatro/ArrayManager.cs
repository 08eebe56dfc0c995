/*
 * Rotates an array or list into a new array so that the element at index lands at position 0 and
 * the elements before it wrap to the end; an index of -1 copies the items in their order.
 */
namespace Nordatro
{
	public class ArrayManager
	{
		public static T[] CenterSort<T>( int index, T[] array )
		{
			var result = new T[ array.Length ];
			for( int i = 0; i < result.Length; ++i )
			{
				int setIndex;
				if ( index == -1 )
				{
					setIndex = i;
				}
				else
				{
					// Example with index 2 and length 5: i=4 goes to 2, and i=0 goes to 5-2=3, so
					// [a,b,c,d,e] becomes [c,d,e,a,b].
					setIndex = ( index <= i )
						? ( i - index )
						: ( result.Length - ( index - i ) )
					;
				}
				result[ setIndex ] = array[ i ];
			}
			return result;
		}

		public static T[] CenterSort<T>( int index, System.Collections.Generic.List<T> list )
		{
			var result = new T[ list.Count ];
			for( int i = 0; i < result.Length; ++i )
			{
				int setIndex;
				if ( index == -1 )
				{
					setIndex = i;
				}
				else
				{
					setIndex = ( index <= i )
						? ( i - index )
						: ( result.Length - ( index - i ) )
					;
				}
				result[ setIndex ] = list[ i ];
			}
			return result;
		}
	}

}
