/*
 * List presenter contract: applies results, exposes the current result and the name column order,
 * and raises focus and column-resize events.
 */
using System;
using System.Collections.Generic;
using EldaNix.Operator.UnifiedDirectory.EventHandling;

namespace EldaNix.Operator.UnifiedDirectory.Presenters
{
    public interface IUnifiedDirectoryListPresenter : IUnifiedDirectoryPresenter, ISearchApplyList
    {
        UnifiedDirectoryResult CurrentResult { get; }

        bool ShowFirstNameColumnFirst { get; set; }

        void Focus();

        event EventHandler SetFocusToDefault;

        event EventHandler<ResultColumnResizeEventArgs> ResultColumnsResized;

        bool HideResultGrid();

        /// <summary>
        /// Both keys and values are ints, matching the index and width pair that
        /// ResultColumnResizeEventArgs carries.
        /// </summary>
        void ApplyColumnWidth(Dictionary<int, int> colWidths);
    }
}
