namespace EldaNix.Operator.UnifiedDirectory.LDAP.Interfaces
{
	/// <summary>
	/// Summary description for ILDAPSearchable.
	/// </summary>
    public interface ILdapSearchable : EldaNix.Operator.Interfaces.ISearchable, System.ICloneable
    {
	    #region Public Properties

	    /// <summary>Gets or sets the name of the LDAP attribute that this entity represents.</summary>
	    string LdapAttributeName { get; set; }

	    #endregion
	}
}
