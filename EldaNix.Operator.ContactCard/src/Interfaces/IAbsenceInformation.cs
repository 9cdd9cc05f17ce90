/*
 * Declares an absence record with an id, subject, From and To times and a description, all
 * settable.
 */
using System;

namespace EldaNix.Operator.ContactCard.Interfaces
{
    public interface IAbsenceInformation
    {
        long AbsenceId { get; set; }

        string Subject { get; set; }

        DateTime From { get; set; }

        DateTime To { get; set; }

        string Description { get; set; }
    }
}
