/*
 * One search condition, holding its type, an optional custom type, the text to find and NOT LIKE
 * and AND-grouping flags. Conditions can be sorted through IComparable.
 */
using System;
using EldaNix.Common;
using EldaNix.Types.Enums;

namespace EldaNix.SharedStructures.DataObjects
{
	[Serializable]
	public class SearchCriteria : IComparable<SearchCriteria>
	{
		#region Constructors

		public SearchCriteria() :
			this( SearchTypes.stFilter, "", false, false )
		{
		}

		public SearchCriteria( SearchTypes type, string find, bool useNotLike, bool groupAsAND ) :
			this( type, "", find, useNotLike, groupAsAND )
		{
		}

		public SearchCriteria( SearchTypes type, string customType, string find, bool useNotLike, bool groupAsAND )
		{
			eType			= type;
			this.customType	= customType;
			strSearch		= find;
			bNotLike		= useNotLike;
			bGroupAsAND		= groupAsAND;
		}

		#endregion


		/// <summary>
		/// Orders by search type, then custom type, then GroupAsAND, then search text. UseNotLike
		/// is not compared, so criteria that differ only in that flag compare equal. Since false
		/// precedes true, criteria with GroupAsAND false sort before otherwise matching ones with
		/// it true. A null crit or customType throws.
		/// </summary>
		public int CompareTo( SearchCriteria crit )
		{
			int comp = eType.CompareTo( crit.eType );
			if( comp == 0 )
			{
				comp = customType.CompareTo( crit.customType );
				if( comp == 0 )
				{
					comp = bGroupAsAND.CompareTo( crit.bGroupAsAND );
					if( comp == 0 )
						return strSearch.CompareTo( crit.strSearch );
				}
			}

			return comp;
		}


		public SearchTypes SearchType
		{
			get { return eType; }
			set { eType = value; }
		}

		public string CustomType
		{
			get { return customType; }
			set { customType = value; }
		}

		public string Find
		{
			get { return strSearch; }
			set { strSearch = value; }
		}
		
		public bool UseNotLike
		{
			get { return bNotLike; }
			set { bNotLike = value; }
		}

		public bool GroupAsAND
		{
			get { return bGroupAsAND; }
			set { bGroupAsAND = value; }
		}


		#region Members

		private SearchTypes eType;
		private string customType;
		private string strSearch;
		private bool bNotLike;
		private bool bGroupAsAND;

		#endregion
	}
}
