/*
 * Holds an absence ID and its time span; the parameterless form uses -1 and DateTime.MinValue for
 * both times.
 */
using System;

namespace EldaNix.SharedStructures.DataObjects
{
  public class AbsenceInfo
  {
    public long ID;
    public DateTime StartTime;
    public DateTime EndTime;

    public AbsenceInfo() : this(-1, DateTime.MinValue, DateTime.MinValue) { }

    public AbsenceInfo(long id, DateTime start, DateTime end)
    {
      ID = id;
      StartTime = start;
      EndTime = end;
    }
  }
}
