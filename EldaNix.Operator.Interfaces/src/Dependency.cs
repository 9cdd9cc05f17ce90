/*
 * Records a feature, an optional specific uid, and a feature and uid it conflicts with.
 */
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.Interfaces
{
   public class Dependency
   {
      /// <summary>
      /// Single-feature form with no specific uid and no conflict, given as empty strings and
      /// LoadedFeatures.None.
      /// </summary>
      public Dependency(LoadedFeatures feature)
          : this(feature, string.Empty, LoadedFeatures.None, string.Empty)
      {
      }

      public Dependency(LoadedFeatures feature, string specificUid, LoadedFeatures conflictingFeature, string conflictingUid)
      {
         Feature = feature;
         SpecificUid = specificUid;
         ConflictingFeature = conflictingFeature;
         ConflictingUid = conflictingUid;
      }

      public LoadedFeatures Feature;
      public string SpecificUid;
      public LoadedFeatures ConflictingFeature;
      public string ConflictingUid;
   }
}
