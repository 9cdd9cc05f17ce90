namespace BRAVOTEC.Rainbow
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// The operator's Rainbow account: login, password and whether Rainbow joins the directory search.
    /// </summary>
    public interface IUserSettings : ICloneable
    {
        string User { get; set; }

        string Password { get; set; }

        bool IncludeInSearch { get; set; }
    }
}
