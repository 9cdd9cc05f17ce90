using System.Drawing;
using System.Reflection;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.Interfaces.Features
{
    /// <summary>
    /// What the feature engine loads from a *.feature file: its first public, non-abstract type
    /// that implements this interface. The engine sets SatelliteAssemblies to the libraries found
    /// beside the file; the console sorts the feature sets by DisplayOrder, lowest first, and
    /// picks them by Feature.
    /// </summary>
    public interface IOperatorFeature
    {
        string Name { get; }
        string Version { get; }
        string Description { get; }
        string UniqueUUID { get; }
        LoadedFeatures Feature { get; }
        Image ImageSmall { get; }
        Image ImageLarge { get; }
        Assembly[] SatelliteAssemblies { get; set; }
        int DisplayOrder { get; }
    }
}
