using System.Collections.Generic;

namespace EldaNix.Operator.UnifiedDirectory.LDAP
{
	/// <summary>
	/// Summary description for LDAPObjectClass.
	/// </summary>
    public interface ILdapObjectClass
    {
	    #region Public Properties

	    /// <summary>Gets or sets the OID
	    /// 
	    /// Represents the 'OID' schema property of the object class
	    /// </summary>
	    string Oid { get; set; }

	    /// <summary>Gets or sets the name.
	    /// 
	    /// Represents the 'NAME' schema property of the object class
	    /// </summary>
	    string Name { get; set; }

	    /// <summary>Gets or sets the description.
	    /// 
	    /// Represents the 'DESC' schema property of the object class
	    /// </summary>
	    string Description { get; set; }

	    /// <summary>Gets or sets the XDS use.
	    /// 
	    /// Represents the 'X-DSE-USE' schema property of the object class
	    /// </summary>
	    string XDsUse { get; set; }

	    /// <summary>Gets or sets the equality.
	    /// 
	    /// Represents the 'EQUALITY' schema property of the object class
	    /// </summary>
	    string Equality { get; set; }

	    /// <summary>Gets or sets the syntax.
	    /// 
	    /// Represents the 'SYNTAX' schema property of the object class
	    /// </summary>
	    string Syntax { get; set; }

	    /// <summary>Gets or sets the name of the inherited (superior) class.
	    /// 
	    /// Represents the 'SUP' schema property of the object class
	    /// </summary>
	    string SuperiorClassName { get; set; }

	    /// <summary>Gets or sets the X. origins.</summary>
	    List<string>	XOrigins	{ get; set; }
	    /// <summary>
	    /// Names of attributes an entry of this class must carry, as listed in the class's schema
	    /// definition.
	    /// </summary>
	    List<string>	MandatoryClasses	{ get; set; }
	    /// <summary>
	    /// Names of attributes an entry of this class may carry but need not.
	    /// </summary>
	    List<string>	OptionalClasses { get; set; }
	    /// <summary>
	    /// The resolved object class named by SuperiorClassName, kept so that inherited mandatory
	    /// and optional attributes can be reached through the chain of superior classes.
	    /// </summary>
	    ILdapObjectClass Parent { get; set; }

	    /// <summary>Gets or sets the object class type.</summary>

	    ObjectClassType ObjectClassType { get; set; }

	    #endregion

	    #region Public Methods

	    /// <summary>Returns a <see cref="T:System.String" /> that represents this instance.</summary>
	    /// <returns>A <see cref="T:System.String" /> that represents this instance.</returns>
        string ToString();

	    /// <summary>Returns a <see cref="T:System.String" /> that represents this instance.
	    /// The result contains details about the instance.</summary>
	    /// <returns>
	    /// A <see cref="T:System.String" /> that represents this instance.
	    /// </returns>

        string ToExtendedString();

	    /// <summary>Parses the object class.</summary>
	    /// <param name="objectClassString">The object class string.</param>

	    void ParseObjectClass( string objectClassString );

	    #endregion
	}

    /// <summary>
    /// Kind of an object class as declared in its schema definition; None stands for a definition
    /// that names no kind.
    /// </summary>
    public enum ObjectClassType
	{
		None,
		/// <summary>
		/// A class that an entry can be created from directly.
		/// </summary>
		Structural,
		/// <summary>
		/// A class that adds attributes to entries of other classes.
		/// </summary>
		Auxiliary,
		/// <summary>
		/// A class that serves only as a superior of other classes.
		/// </summary>
		Abstract,
		/// <summary>
		/// Not (yet) known: the definition names no kind, so it is inherited from the superior class.
		/// </summary>
		Unknown = None,
	}
}
