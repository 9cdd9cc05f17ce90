/*
 * Extends ISearchableDirectory so its searchables can be read, optionally skipping the listed
 * search types, and replaced by a new list.
 */
using System.Collections.Generic;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.UnifiedDirectory
{
    public interface IMutableSearchableDirectory : ISearchableDirectory
    {
        List<ISearchable> GetSearchables(List<WellKnownSearchType> exclude = null);

        void ApplySearchables(List<ISearchable> searchables);
    }
}
