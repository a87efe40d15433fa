/*
 * Adds IsEmpty to any sequence and treats a null source as empty; otherwise it relies on Any,
 * which stops at the first element.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public static class LinqEmptyExtension {
	public static bool IsEmpty<T> ( this IEnumerable<T> source )
	{
		if ( source == null )
			return true;

		// using LINQ 'Any' operator
		return !source.Any ( );
	}
}
