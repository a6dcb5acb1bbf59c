using System;

namespace FenvaLio.SightMax.Utility
{
	public class Numeric
	{
		/// <summary>
		/// Attempts to find a substring consisting of only digits that starts with the given digit, has exactly
		/// the given length and is not directly preceded or followed by another digit.
		/// </summary>
		/// <param name="sString">The string to search</param>
		/// <param name="nStartingDigit">The digit that the isolated Numeric must start with</param>
		/// <param name="nTotalDigits">The size that the Numeric must be.</param>
		/// <returns>True if the substring was found, False otherwise</returns>
		public static bool FindIsolatedNumeric( string sString, int nStartingDigit, int nTotalDigits )
		{
			bool isolatedNumericFound = false;

			if( nStartingDigit < 0 || nStartingDigit > 9 )
			{
				throw new ApplicationException( "The nStartingDigit was " + nStartingDigit.ToString() + " but must be a single digit 0 - 9" );
			}

			// Capped at 9 digits so any match fits UInt32, whose maximum has ten digits.
			if( nTotalDigits < 0 || nTotalDigits > 9 )
			{
				throw new ApplicationException( "nTotalDigits must be 0 - 9 but was" + nTotalDigits.ToString() );
			}

			// The digit as a character, e.g. 7 becomes '7'.
			char startChar = nStartingDigit.ToString()[0];

			// Search the string for the isolated number.
			int charIndex = sString.IndexOf( startChar );

			while ( !isolatedNumericFound && charIndex != -1 )
			{
				if( charIndex != -1 && ( charIndex + nTotalDigits ) <= sString.Length )
				{
					// 	If the number ends the string or is followed by a non digit,
					//  this number could be isolated.
					if( charIndex + nTotalDigits == sString.Length || !Char.IsDigit( sString[charIndex + nTotalDigits] ) )
					{
						//	If the number starts the string or the previous char is not a digit
						//	then we know that it is the beginning of a number.
						if( charIndex == 0 || !Char.IsDigit( sString[charIndex - 1] ) )
						{
							//	So at this point we know that the characters immediatly before and after
							//	the number string also consist of non-digits.
							string isolatedNumber = sString.Substring( charIndex, nTotalDigits );
							// Reached when nTotalDigits is 0. The search stops and returns false.
							if( isolatedNumber == null || isolatedNumber.Length == 0 )
							{
								//	If we have empty string we need to stop searching since we dont want to
								//	parse an empty string
								break;
							}

							try
							{
								// NumberStyles.None rejects signs and spaces, so a candidate with
								// a non-digit inside fails and the search moves on. In "call
								// 555-1234", digit 5 with length 3 matches "555".
								UInt32.Parse( isolatedNumber, System.Globalization.NumberStyles.None );
								isolatedNumericFound = true;
							}
							catch( Exception )
							{}
						}
					}
				}

				if( !isolatedNumericFound )
				{
					//	Search the string for the isolated number.
					if( ( charIndex = charIndex + 1 ) != -1 )
					{
						charIndex = sString.IndexOf( startChar, charIndex );
					}
				}
			}

			return isolatedNumericFound;
		}
	}
}
