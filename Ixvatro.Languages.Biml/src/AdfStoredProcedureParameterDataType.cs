/*
 * Seven enum values, numbered implicitly from String as 0 to Date as 6.
 */
using System;

namespace Ixvatro.Languages.Biml.DataFactory
{
	public enum AdfStoredProcedureParameterDataType
	{
		/// <summary>
		/// Reordering or inserting members changes the numbers of those after them.
		/// </summary>
		String,
		Int,
		Int64,
		Decimal,
		Guid,
		Boolean,
		Date,
	}
}
