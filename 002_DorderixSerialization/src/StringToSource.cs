/*
 * Turns a Source column's text back into a SourceType when the serializers read rows.
 */
using System;

namespace Dorderix.Serialization
{
	/// <summary>
	/// Converts a source name to a SourceType value.
	/// </summary>
	public class StringToSource
	{
		public static Dorderix.Schema.SourceType Convert(string source)
		{
			// Unmatched names, including case variants like "Imdb", fall back to local; a null
			// source throws at Trim.
			Dorderix.Schema.SourceType conversion = Dorderix.Schema.SourceType.local;

			switch(source.Trim())
			{
				case "imdb":
					conversion = Dorderix.Schema.SourceType.imdb;
					break;
				case "local":
					conversion = Dorderix.Schema.SourceType.local;
					break;
				case "amazon":
					conversion = Dorderix.Schema.SourceType.amazon;
					break;
			}

			return conversion;

		}
	}
}
