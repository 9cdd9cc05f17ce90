// Namespaces that files of this part import but take no type from. They are declared here, empty,
// so those using directives resolve.
namespace EldaNix.Operator.Context { }
namespace EldaNix.Operator.ContactCard.Factories { }
