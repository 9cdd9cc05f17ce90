using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace EldaNix.Operator.UnifiedDirectory.LDAP
{
	public class LdapObjectClass : ILdapObjectClass
	{
		/// <summary>
		/// DebuggerBrowsable Never hides these backing fields, so the debugger lists each value
		/// once, under its property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _oid;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _name;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _description;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _xDsUse;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _equality;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _syntax;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _superiorClassName;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<string> _xOrigins;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<string> _mandatoryClasses;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<string> _optionalClasses;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ILdapObjectClass _parent;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ObjectClassType _objectClassType;

		public string Oid { get => _oid; set => _oid = value; }

		public string Name { get => _name; set => _name = value; }

		public string Description { get => _description; set => _description = value; }

		public string XDsUse { get => _xDsUse; set => _xDsUse = value; }

		public string Equality { get => _equality; set => _equality = value; }

		public string Syntax { get => _syntax; set => _syntax = value; }

		public string SuperiorClassName { get => _superiorClassName; set => _superiorClassName = value; }

		public List<string> XOrigins { get => _xOrigins; set => _xOrigins = value; }

		public List<string> MandatoryClasses { get => _mandatoryClasses; set => _mandatoryClasses = value; }

		public List<string> OptionalClasses { get => _optionalClasses; set => _optionalClasses = value; }

		public ILdapObjectClass Parent { get => _parent; set => _parent = value; }

		public ObjectClassType ObjectClassType { get => _objectClassType; set => _objectClassType = value; }

		/// <summary>
		/// Parsing returns at once on an empty string, so this object has empty strings and lists,
		/// and Equality and Syntax stay empty rather than "n/a".
		/// </summary>
		public LdapObjectClass()
			: this(String.Empty)
		{
		}

		public LdapObjectClass(string objectClassString)
		{
			// These defaults are set before parsing, so a parse that returns early or fails
			// partway still leaves no null strings or lists.
			Oid = String.Empty;
			Name = String.Empty;
			Description = String.Empty;
			XDsUse = String.Empty;
			Equality = String.Empty;
			Syntax = String.Empty;
			SuperiorClassName = String.Empty;
			XOrigins = new List<string>();
			MandatoryClasses = new List<string>();
			OptionalClasses = new List<string>();

			ParseObjectClass(objectClassString);
		}

		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// Usable as a Comparison for List.Sort. It relies on culture-sensitive String.CompareTo
		/// and throws if a, or a's Name, is null.
		/// </summary>
		public static int SortByName(LdapObjectClass a, LdapObjectClass b)
		{
			return a.Name.CompareTo(b.Name);
		}

		public static int SortByOid(LdapObjectClass a, LdapObjectClass b)
		{
			return a.Oid.CompareTo(b.Oid);
		}

		/// <summary>
		/// Writes one "Label:value" line per scalar property, then one line per entry of each list
		/// in list order, with the type shown by its enum name.
		/// </summary>
		public string ToExtendedString()
		{
			var result = new StringBuilder("--LdapObjectClass--" + Environment.NewLine);

			result.AppendFormat("Oid:{0}{1}", this.Oid, Environment.NewLine);
			result.AppendFormat("Name:{0}{1}", this.Name, Environment.NewLine);
			result.AppendFormat("Description:{0}{1}", this.Description, Environment.NewLine);
			result.AppendFormat("XDsUse:{0}{1}", this.XDsUse, Environment.NewLine);
			result.AppendFormat("Equality:{0}{1}", this.Equality, Environment.NewLine);
			result.AppendFormat("Syntax:{0}{1}", this.Syntax, Environment.NewLine);
			result.AppendFormat("Type:{0}{1}", this.ObjectClassType, Environment.NewLine);
			result.AppendFormat("SuperiorClassName:{0}{1}", this.SuperiorClassName, Environment.NewLine);

			foreach (string xorigin in this.XOrigins)
			{
				result.AppendFormat("XOrigin:{0}{1}", xorigin, Environment.NewLine);
			}

			foreach (string mclass in this.MandatoryClasses)
			{
				result.AppendFormat("MandatoryClass:{0}{1}", mclass, Environment.NewLine);
			}

			foreach (string oclass in this.OptionalClasses)
			{
				result.AppendFormat("OptionalClass:{0}{1}", oclass, Environment.NewLine);
			}

			return result.ToString();
		}

		public void ParseObjectClass(string objectClassString)
		{
			if (String.IsNullOrEmpty(objectClassString))
			{
				return;
			}

			try
			{
				// If GetOid throws, every later step is skipped, and the properties keep the
				// constructor's empty defaults.
				this.Oid = this.GetOid(ref objectClassString);
				this.Name = this.GetName(ref objectClassString);
				this.Description = this.GetDescription(ref objectClassString);
				this.XDsUse = this.GetXDS_Use(ref objectClassString);
				this.SuperiorClassName = this.GetSuperiorClassName(ref objectClassString);
				this.XOrigins = this.GetXOrigin(ref objectClassString);
				this.MandatoryClasses = this.GetMust(ref objectClassString);
				this.OptionalClasses = this.GetMay(ref objectClassString);

				// Reached only when every extraction above completed, so an empty Equality and
				// Syntax after parsing shows that the parse failed partway.
				this.Equality = "n/a";
				this.Syntax = "n/a";

				//Calculate Class Type
				this.CalculateClassType(ref objectClassString);
			}
			catch (Exception)
			{
				// Properties assigned before the failure keep their new values, and the rest keep
				// their defaults.
				Trace.WriteLine("ParseObjectClass()::Failed parsing:" + objectClassString);
			}
		}

		private void CalculateClassType(ref string objectClassString)
		{
			// The flags are checked in the order Abstract, Auxiliary, Structural, so the first one
			// present wins. If none is present, the type is left unchanged.
			bool isAbstract = this.IsAbstract(ref objectClassString);
			switch (isAbstract)
			{
				case true:
					this.ObjectClassType = ObjectClassType.Abstract;
					break;
				default:
					{
						if (this.IsAuxiliary(ref objectClassString))
						{
							this.ObjectClassType = ObjectClassType.Auxiliary;
							break;
						}
						if (this.IsStructural(ref objectClassString))
						{
							this.ObjectClassType = ObjectClassType.Structural;

						}
						break;
					}
			}
		}

		#region Parsing of Object class into properties
		private string GetOid(ref string objectClassString)
		{
			if (objectClassString.Length < 3)
			{
				return string.Empty;
			}

			// With no space after index 2, IndexOf gives -1, and Substring throws to the catch in
			// ParseObjectClass.
			return objectClassString.Substring(1, objectClassString.IndexOf(' ', 2)).Trim();
		}

		private string GetName(ref string objectClassString)
		{
			return this.GetValueFor(" NAME ", ref objectClassString);
		}

		private string GetDescription(ref string objectClassString)
		{
			return this.GetValueFor(" DESC ", ref objectClassString);
		}

		private List<string> GetXOrigin(ref string objectClassString)
		{
			return GetValuesFor(" X-ORIGIN ", ref objectClassString);
		}

		private string GetXDS_Use(ref string objectClassString)
		{
			return this.GetValueFor(" X-DS-USE ", ref objectClassString);
		}

		private string GetSuperiorClassName(ref string objectClassString)
		{
			// "SUP" has no surrounding spaces, so the first occurrence of those letters anywhere
			// in the string is used.
			return this.GetValueForNonBracketed("SUP", ref objectClassString);
		}

		/// <summary>
		/// Flags need a space on both sides: a flag written directly before ")" is not found, while
		/// one appearing inside any other text is.
		/// </summary>
		private bool IsStructural(ref string objectClassString)
		{
			return IsFlagInObjectClass(" STRUCTURAL ", ref objectClassString);
		}

		private List<string> GetMust(ref string objectClassString)
		{
			return GetValuesForSplitByDollar(" MUST ", ref objectClassString);
		}

		private List<string> GetMay(ref string objectClassString)
		{
			return GetValuesForSplitByDollar(" MAY ", ref objectClassString);
		}

		private bool IsAuxiliary(ref string objectClassString)
		{
			return this.IsFlagInObjectClass(" AUXILIARY ", ref objectClassString);
		}

		private bool IsAbstract(ref string objectClassString)
		{
			return this.IsFlagInObjectClass(" ABSTRACT ", ref objectClassString);
		}

		#endregion

		#region helper methods

		private bool IsFlagInObjectClass(string flag, ref string objectClassString)
		{
			return objectClassString.Contains(flag);
		}

		/// <summary>
		/// For " X-ORIGIN ( 'RFC 4519' 'user defined' ) ", the text between the brackets is split
		/// on quotes into " ", "RFC 4519", " ", "user defined", " ". Trimming and dropping the
		/// blank pieces leaves the two names. Without a closing bracket, findEnd is -2 and the list
		/// stays empty.
		/// </summary>
		private List<string> GetValuesFor(string beginString, ref string objectClassString)
		{
			var values = new List<string>();
			char delimiterChar = '\'';

			try
			{
				int findStart = objectClassString.IndexOf(beginString, StringComparison.CurrentCulture);

				if (findStart < 0)
				{
					return values;
				}

				findStart += beginString.Length;

				if (objectClassString[findStart] == '(') //multiple entries are found 
				{
					// Now we look for ")"                    
					int findEnd = objectClassString.IndexOf(")", findStart, StringComparison.CurrentCulture) - 1;

					if (findEnd > findStart)
					{
						var tokens = objectClassString
							.Substring(findStart + 1, findEnd - findStart)
							.Split(delimiterChar.ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

						foreach (string token in tokens)
						{
							if (token.Trim().Length > 0)
							{
								values.Add(token.Trim());
							}
						}
					}
				}
				else // single entry
				{
					// The single value is added even when GetValueFor returns empty, giving a
					// one-element list holding "".
					values.Add(GetValueFor(beginString, ref objectClassString));
				}
			}
			catch (Exception)
			{
				return new List<string>();
			}

			return values;
		}

		/// <summary>
		/// For " MUST ( sn $ cn ) ", the text between the brackets splits on '$' into " sn " and "
		/// cn ", which give "sn" and "cn". Errors such as an index past the end yield an empty
		/// list.
		/// </summary>
		private List<string> GetValuesForSplitByDollar(string beginString, ref string objectClassString)
		{
			var values = new List<string>();

			const char delimiterChar = '$';

			try
			{
				int findStart = objectClassString.IndexOf(beginString, StringComparison.CurrentCulture);

				if (findStart < 0)
				{
					return values;
				}

				findStart += beginString.Length;

				if (objectClassString[findStart] == '(') //multiple entries are found 
				{
					int findEnd = objectClassString.IndexOf(")", findStart, StringComparison.CurrentCulture) - 1;

					if (findEnd > findStart)
					{
						var tokens = objectClassString
							.Substring(findStart + 1, findEnd - findStart)
							.Split(delimiterChar.ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

						foreach (string token in tokens)
						{
							// Tokens are trimmed but not filtered, so a whitespace-only piece
							// between two '$' becomes an empty entry.
							values.Add(token.Trim());
						}
					}
				}
				else // single entry
				{
					// A single unbracketed value must be followed by a space. In " MAY
					// description)", no space follows, so nothing is added.
					int findEnd = objectClassString.IndexOf(' ', findStart);

					if (findEnd > findStart)
					{
						values.Add(objectClassString.Substring(findStart, findEnd - findStart).Trim());
					}
				}
			}
			catch (Exception)
			{
				return new List<string>();
			}

			return values;
		}

		private string GetValueForNonBracketed(string beginString, ref string objectClassString)
		{
			try
			{
				int beginSearch = objectClassString.IndexOf(beginString, StringComparison.CurrentCulture);
				int findStart = 0;

				if (beginSearch < 0)
				{
					return string.Empty;
				}

				findStart = beginSearch + beginString.Length;
				// In "SUP top STRUCTURAL", findStart lands on the space after SUP. The search
				// starts one further and finds the space after "top", and adding 1 spans " top ",
				// which trims to "top". With no later space, IndexOf gives -1, findEnd becomes 0,
				// and the result is empty.
				int findEnd = objectClassString.IndexOf(' ', findStart + 1) + 1;

				if (findEnd <= findStart)
				{
					return string.Empty;
				}

				int length = findEnd - findStart;

				return objectClassString.Substring(findStart, length).Trim();
			}
			catch
			{
				return string.Empty;
			}
		}

		private string GetValueFor(string beginString, ref string objectClassString)
		{
			const char delimiterChar = '\'';

			try
			{
				int beginSearch = objectClassString.IndexOf(beginString, StringComparison.CurrentCulture);
				int findStart = 0;

				if (beginSearch < 0)
				{
					return string.Empty;
				}

				// The extra 1 skips the opening quote. In " NAME 'top' ", the value starts just
				// after the quote and ends at the closing quote, giving "top".
				// A bracketed list such as " NAME ( 'a' 'b' ) " starts at its first quoted value.
				findStart = beginSearch + beginString.Length;
				// For a bracketed list, only the first quoted value is returned. An empty value ''
				// makes findEnd equal findStart, so the result is empty.
				if (objectClassString[findStart] == '(')
				{
					findStart = objectClassString.IndexOf(delimiterChar, findStart);
				}
				findStart += 1;
				int findEnd = objectClassString.IndexOf(delimiterChar, findStart);

				if (findEnd <= findStart)
				{
					return string.Empty;
				}

				int length = findEnd - findStart;

				return objectClassString.Substring(findStart, length).Trim();
			}
			catch
			{
				return string.Empty;
			}
		}
		#endregion

		/// <summary>
		/// All parent links are made in the first pass, before any type is resolved, so the second
		/// pass sees complete chains whatever the dictionary order.
		/// </summary>
		public static void TraverseInheritance(Dictionary<string, LdapObjectClass> objectClasses)
		{
			foreach (var ouc in objectClasses)
			{
				//Exist super class
				if (!String.IsNullOrEmpty(ouc.Value.SuperiorClassName) &&
					ouc.Value.Parent == null)
				{
					// With no key matching case-insensitively, FirstOrDefault returns a default
					// pair whose Value is null, and Parent stays null. Each lookup scans the whole
					// dictionary.
					var superClass = objectClasses.FirstOrDefault(p => p.Key.Equals(ouc.Value.SuperiorClassName, StringComparison.InvariantCultureIgnoreCase)).Value;
					ouc.Value.Parent = superClass;
				}
			}

			foreach (var ouc in objectClasses)
			{
				// A class's own parsed type, if not Unknown, is kept. Otherwise it takes the first
				// known type up its chain.
				ouc.Value.ObjectClassType = GetType(ouc.Value);
			}
		}

		/// <summary>
		/// Returns the first type along the parent chain that is not Unknown. If the chain ends
		/// without one, it returns Unknown. The recursion does the walking, and the loop returns on
		/// its first pass, so a chain of Unknown classes that loops back on itself never ends.
		/// </summary>
		private static ObjectClassType GetType(ILdapObjectClass objectClassType)
		{
			while (true)
			{
				if (objectClassType.ObjectClassType != ObjectClassType.Unknown)
				{
					return objectClassType.ObjectClassType;
				}
				return objectClassType.Parent != null ? GetType(objectClassType.Parent) : objectClassType.ObjectClassType;
			}
		}
	}
}
