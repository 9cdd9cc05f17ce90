using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.UnifiedDirectoryExtension
{
    public class ProposeNewContactHandler : IUnifiedDirectoryAccess
    {
        private readonly IPersonalDirectoryProposalHandler _handler;
        
        public ProposeNewContactHandler(IPersonalDirectoryProposalHandler handler)
        {
            // The null handler returns null from both methods, so a missing handler silently drops
            // proposals.
            _handler = handler ?? new UnifiedDirectoryAccessNullHandler();
        }

        public void AddEntry(PersonalDirectoryEntrySuggestion entrySuggestion)
        {
            // The handler's returned item is discarded.
            _handler.AddEntry(new UnifiedDirectoryDetails
                {
                    Searchables = new System.Collections.Generic.List<ISearchable>
                    {
                        new Searchable
                        {
                            SearchType = WellKnownSearchType.PrimaryFirstName,
                            Result = new SearchableResult
                            {
                                Data = entrySuggestion.Firstname ?? string.Empty
                            }
                        },
                        new Searchable
                        {
                            SearchType = WellKnownSearchType.PrimaryLastName,
                            Result = new SearchableResult
                            {
                                Data = entrySuggestion.Lastname ?? string.Empty
                            }
                        },
                        new Searchable
                        {
                            SearchType = WellKnownSearchType.BusinessPhone,
                            Result = new SearchableResult
                            {
                                Data = entrySuggestion.PhoneNumber ?? string.Empty
                            }
                        }
                    },
                    PhoneNumber =
                        new UnifiedDirectoryPhone(PhoneType.Internal, entrySuggestion.PhoneNumber)
                }
            );
        }
        
        internal class UnifiedDirectoryAccessNullHandler : IPersonalDirectoryProposalHandler
        {
            public IUnifiedDirectoryResultItem AddEntry(IUnifiedDirectoryResultItem entry)
            {
                return null;
            }

            public IUnifiedDirectoryResultItem EditEntry(IUnifiedDirectoryResultItem entry)
            {
                return null;
            }
        }
    }
}
