namespace EldaNix.Operator.Interfaces.Storage
{
   #region SettingsElement

   /// <summary>
   /// A container class for settings.
   /// </summary>
   public class SettingsElement
   {
      /// <summary>
      /// The Version value for a value stored in the AES-encrypted structure. The constructors
      /// default Version to 0, so this must be set explicitly.
      /// </summary>
      public const int VersionEncryptionAes = 1;

      /// <summary>
      /// Initializes a new instance of <see cref="SettingsElement"/>.
      /// </summary>
      public SettingsElement()
         : this("", "", true, 0)
      {
      }

      /// <summary>
      /// Initializes a new instance of <see cref="SettingsElement"/>.
      /// </summary>
      /// <param name="settingName">The name of the setting.</param>
      /// <param name="value">The value of the setting.</param>
      /// <param name="version">The version of the value's data structure. Normal format versions do not apply here.</param>
      public SettingsElement(string settingName, string value, int version = 0)
         : this(settingName, value, true, version)
      {
      }

      /// <summary>
      /// Initializes a new instance of <see cref="SettingsElement"/>.
      /// </summary>
      /// <param name="settingName">The name of the setting.</param>
      /// <param name="value">The value of the setting.</param>
      /// <param name="singleLineValue">Prevent the value from being xml-expanded on saving and thus saving it as a single-line value.</param>
      /// <param name="version">The version of the value's data structure. Normal format versions do not apply here.</param>
      public SettingsElement(string settingName, string value, bool singleLineValue, int version = 0)
      {
         // The two shorter constructors pass true here, so values are single-line unless the bool
         // overload is used. A third argument given as an int picks the version overload, and one
         // given as a bool picks this one.
         Name = settingName;
         Value = value;
         IsSingleLineValue = singleLineValue;
         // This is the version of the value's own structure, independent of the settings file
         // format.
         Version = version;
      }

      /// <summary>
      /// Gets or sets the name of the setting.
      /// </summary>
      public string Name
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the value of the setting.
      /// </summary>
      public string Value
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the version of the data structure.
      /// </summary>
      /// <remarks>Use constants starting with 'Version*' for the predefined ones.</remarks>
      public int Version
      {
         // Compare against the Version constants. 0 means no predefined structure version was
         // given.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets a value indicating whether this element writes its value (probably very long) in a single line or break it up for better readability/diff management.
      /// </summary>
      public bool IsSingleLineValue
      {
         // When false, the value may be split over several lines on saving, which changes its
         // stored text layout but not Value.
         get;
         set;
      }
   }
   #endregion
}
