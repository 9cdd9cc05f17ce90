/*
 * Pairs an organisation ID with a name for short listings; the parameterless constructor gives ID
 * -1 and an empty name.
 */
using System;

namespace EldaNix.SharedStructures.DataObjects
{
    [Serializable]    
    public class ShortOrgInfo
    {
        #region Class variables

        private long id;
        private string name;

        #endregion

        #region Constructors

         public ShortOrgInfo()
                    :this(-1, "")
         {  }

        public ShortOrgInfo(long id, string name)
        {
            this.id = id;
            this.name = name;
        }

        #endregion

        public long ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
