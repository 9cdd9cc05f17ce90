/*
 * A response message carrying one package together with its payload.
 */
namespace EldaNix.Operator.ImportExport.Common.Interfaces
{
    public interface IResponse : IRequestResponseBase
    {
        PackageExtended Package { get; set; }
    }
}
