/*
 * Contract met by DetailedPhonesListPresenter: add phone buttons from two kinds of input, raise
 * ClickToCallRequest on a click, and trigger the first callable phone.
 */
using System;
using System.Collections.Generic;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectoryImpl.EventHandling;

namespace EldaNix.Operator.UnifiedDirectoryImpl.Presenters
{
    public interface IDetailedPhonesListPresenter
    {
        event EventHandler<ClickToCallEventArgs> ClickToCallRequest;
        void ApplyPhones(IEnumerable<UnifiedDirectoryPhone> phones);
        void ApplyOptionals(IEnumerable<UnifiedDirectoryPhoneInfo> optionals);
        bool MakeCallSelected();
    }
}
