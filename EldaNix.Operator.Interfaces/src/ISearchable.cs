/*
 * ISearchable defines a search field and its result. It pairs a WellKnownSearchType with a
 * SearchFilter, a sort order and flags, holds the result as text through ISearchableResult or as
 * bytes, and serializes itself with ToXml. IOperatorEngine.GetSearchables lists these objects, and
 * both interfaces extend ICloneable.
 */
using System;
using System.Xml.Linq;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.Interfaces
{
    public interface ISearchable : ICloneable
    {
        bool IsSystem { get;}
        bool IsSearchable { get;set;}
        bool IsApproximate { get; set; }
        bool IsSelectable { get; set; }
        int SortOrder { get; set;}
        ISearchableResult Result { get; set;}
        byte[] BinaryResult { get; set; }
        WellKnownSearchType SearchType { get; set; }
        SearchFilter Filter { get; set; }

        XElement ToXml();
    }

    public interface ISearchableResult : ICloneable
    {
        string Data { get; set; }
        string Displayed { get; set; }
        object Tag { get; set; }
    }
}
