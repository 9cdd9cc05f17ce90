/*
 * In-memory package for display that implements IPackageInfo. The constructor sets every string to
 * empty so none starts null, while Context keeps its default of None.
 */
namespace EldaNix.Operator.ImportExport.Common
{
    public class LocalPackage : Interfaces.IPackageInfo
    {
        public string Name { get; set; }

        public string Id { get; set; }

        public string Description { get; set; }

        public string Payload { get; set; }

        public Enums.Context Context { get; set; }

        public LocalPackage()
        {
            Name = string.Empty;
            Id = string.Empty;
            Description = string.Empty;
            Payload = string.Empty;
        }
    }
}
