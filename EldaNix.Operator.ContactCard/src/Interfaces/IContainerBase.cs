/*
 * Common base for containers: a settable design-mode flag and a Clear operation.
 */
namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IContainerBase
    {
        bool IsDesignMode { get; set; }
        void Clear();
    }
}
