using System.Collections.Generic;

namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// Notifcation selector
    /// </summary>
    public class Selector
    {
        // ctor for serialisation
        public Selector()
        {
        }

        /// <summary>
        /// ids to be used for the selection. For a complete selection of the notifcation,  the ids should be defined for all the msgs contained in msgSession.  If not defined login names will be used for the selection.
        /// </summary>
        /// <value>ids to be used for the selection. For a complete selection of the notifcation,  the ids should be defined for all the msgs contained in msgSession.  If not defined login names will be used for the selection.</value>
        public List<string> ids { get; set; }

        /// <summary>
        /// names to be used for the selection for the provided ids
        /// </summary>
        /// <value>names to be used for the selection for the provided ids</value>
        public List<string> names { get; set; }
        /// <summary>
        /// Gets or Sets Families
        /// </summary>
        public List<string> families { get; set; }
        /// <summary>
        /// Gets or Sets Origins
        /// </summary>
        public List<string> origins { get; set; }
    }
}
