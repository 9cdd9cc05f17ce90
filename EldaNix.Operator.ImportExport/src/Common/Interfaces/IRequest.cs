/*
 * A request message naming one package by id and context.
 */
namespace EldaNix.Operator.ImportExport.Common.Interfaces
{
    public interface IRequest : IRequestResponseBase
    {
        Package Package { get; set; }
    }
}
