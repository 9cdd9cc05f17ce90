using System;
using System.Linq;

namespace EldaNix.Operator.Interfaces.Storage
{
   #region SettingsDocument

   /// <summary>
   /// A container for settings elements. Typically saved in a file in the users AppData folder.
   /// </summary>
   public class SettingsDocument
   {
      private SettingsElement[] _elements;

      /// <summary>
      /// Initializes a new instance of <see cref="SettingsDocument"/>.
      /// </summary>
      public SettingsDocument()
         : this("", null, true)
      {
      }

      /// <summary>
      /// Initializes a new, empty instance of <see cref="SettingsDocument"/> stored in roaming appdata.
      /// </summary>
      /// <param name="name">Name of the sector.</param>
      public SettingsDocument(string name)
         : this(name, null, true)
      {
      }

      /// <summary>
      /// Initializes a new instance of <see cref="SettingsDocument"/>.
      /// </summary>
      /// <param name="name">Name of the sector.</param>
      /// <param name="settingsElements"><see cref="SettingsElement"/> array containing all fields to store.</param>
      /// <param name="useRoamingProfile">Should this document be stored in roaming appdata or not.</param>
      public SettingsDocument(string name, SettingsElement[] settingsElements, bool useRoamingProfile)
      {
         Name = name;
         _elements = settingsElements;
         UseRoamingProfile = useRoamingProfile;
      }

      /// <summary>
      /// Gets the associated <see cref="SettingsElement" /> for a specific setting.
      /// </summary>
      /// <param name="elementName">Name of the <see cref="SettingsElement" /> which shoud be retrieved.</param>
      public SettingsElement this[string elementName]
      {
         get
         {
            if (_elements == null || _elements.Length == 0)
            {
               _elements = new SettingsElement[1];
               _elements[0] = new SettingsElement(elementName, "", 0);
               return _elements[0];
            }

            foreach (SettingsElement se in _elements.Where(e => e.Name == elementName))
               return se;

            //No record with such name found.
            //Add it.
            Array.Resize(ref _elements, _elements.Length + 1);
            _elements[_elements.Length - 1] = new SettingsElement(elementName, "", 0);
            return _elements[_elements.Length - 1];
         }
      }

      /// <summary>
      /// Gets a value indicating whether the <see cref="SettingsDocument" /> contains a specific <see cref="SettingsElement" />.
      /// </summary>
      /// <param name="elementName">Name of the <see cref="SettingsElement" /> searched for.</param>
      public bool Contains(string elementName)
      {
         if (_elements == null || _elements.Length == 0)
            return false;

         return _elements.Any(e => e.Name == elementName);
      }

      /// <summary>
      /// Removes a specific <see cref="SettingsElement" /> from the underlaying structure.
      /// </summary>
      /// <param name="elementName">Name of the <see cref="SettingsElement" /> which should be removed.</param>
      public void Remove(string elementName)
      {
         if (_elements == null || _elements.Length == 0 || string.IsNullOrEmpty(elementName))
            return;

         System.Collections.Generic.List<SettingsElement> list = new System.Collections.Generic.List<SettingsElement>(_elements.Length);
         list.AddRange(_elements.Where(e => e.Name != elementName));

         _elements = list.ToArray();
      }

      /// <summary>
      /// Gets or sets the <see cref="SettingsElement" /> array.
      /// </summary>
      public SettingsElement[] Elements
      {
         get
         {
            return _elements;
         }
         set
         {
            _elements = value;
         }
      }

      /// <summary>
      /// Gets or sets a flag indicating whether the settings should be stored in the users roaming appdata folder.
      /// </summary>
      public bool UseRoamingProfile
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the (file) name of the <see cref="SettingsDocument" />.
      /// </summary>
      public string Name
      {
         get;
         set;
      }
   }

   #endregion
}
