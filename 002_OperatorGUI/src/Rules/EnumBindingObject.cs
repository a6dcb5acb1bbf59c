using System;
using System.Text;


namespace FenvaLio.SightMax.OperatorGUIv3.Rules
{
	/// <summary>
	/// Defines a class that works like an enum of type T, but
	/// separates the words of its value with spaces in the 
	/// method ToString().
	/// </summary>
	internal class EnumBindingObject<T>
	{
		private string _description;
		internal T EnumValue { get; set; }

		internal EnumBindingObject(T enumValue)
		{
			EnumValue = enumValue;
			// An empty description makes ToString fall back to the formatted enum name.
			_description = string.Empty;
		}

		internal EnumBindingObject(T enumValue, string description)
		{
			EnumValue = enumValue;
			_description = description;
		}


		/// <summary>
		/// Returns the description if one is set; otherwise the enum
		/// formatted name where uppercase letters other than the first
		/// and last are preceeded by a space e.g. from MyEnumValue
		/// to My Enum Value.
		/// </summary>
		public override string ToString()
		{
			// The description overrules the enum string.
			if(_description != null &&
					_description != string.Empty)
			{
				return _description;
			}
			// Otherswise, try to format the real enum string.
			string enumName = Enum.GetName(typeof(T), this.EnumValue);
            StringBuilder formattedString = new StringBuilder();

			// enumName is null for a value with no named member, and reading Length then throws.
			for(int i = 0; i < enumName.Length; i++)
			{
				if(Char.IsUpper(enumName[i]))
				{
					// A capital at either end gets no space. "ValueX" stays "ValueX", and
					// "HTTPCode" becomes "H T T P Code".
					if(i != 0 && i != enumName.Length - 1)
					{
						formattedString.Append(" ");
					}
				}

				formattedString.Append(enumName[i]);
			}

			return formattedString.ToString();
		}
	}
}
