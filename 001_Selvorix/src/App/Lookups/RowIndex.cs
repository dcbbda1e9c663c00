/*
 * Declares one static lookup that maps integer keys to string arrays.
 */
using System.Collections.Generic;

namespace App.Lookups
{
	internal static partial class RowIndex
	{
		/// <summary>
		/// Readonly only stops reassigning the field; entries can still change.
		/// </summary>
		private static readonly Dictionary<int, string[]> rows;

	}
}
