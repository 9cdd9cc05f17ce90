namespace EldaNix.SharedStructures.DataObjects
{
	/// <summary>
	/// Summary description for ImportSaveActions.
	/// </summary>
	public enum ImportSaveActions	{Add			= 0, 
										AddOrUpdate	= 1, 
										Update		= 2, 
										Remove		= 3};

}
