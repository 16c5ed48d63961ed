/*
 * Thin static accessors that take arguments typed as object, cast each to a concrete grid-event,
 * list, model, enumerator or localization type, and perform one property read, assignment or call
 * on it. They share no state. The enumerator helpers follow the IEnumerator protocol, so MoveNext
 * must succeed before each Current read. The file also declares four delegate types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Core.FaultMonitor
{
    public partial class FaultMonitorView : DataGridView, ILocalizable
    {
        /// <summary>
        /// NoInlining keeps each helper a separate call. Passing the wrong type throws
        /// InvalidCastException at the cast itself, not later.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetRowIndex(object e) {
            return ((DataGridViewCellValueEventArgs)e).RowIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetEntryCount(object e) {
            return ((List<FaultEntry>)e).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetActualFaultEntry(object e, int theEntryIndex) {
            // The index is passed to the model unchanged, so any range check happens inside
            // ActualFaultEntry.
            return ((FaultMonitorModel)e).ActualFaultEntry(theEntryIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetColumnIndex(object e) {
            return ((DataGridViewCellValueEventArgs)e).ColumnIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCellValue(object e, object o) {
            ((DataGridViewCellValueEventArgs)e).Value = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeEventHandler(object e, object o, object @as) {
            ((EventHandler)e).Invoke(o, (EventArgs)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCollectionEnumerator(object e) {
            // Returns the enumerator as object, to be driven by MoveToNextItem and GetCurrentItem.
            return ((BaseCollection)e).GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentItem(object e) {
            return ((IEnumerator)e).Current;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LocalizeItem(object e, object o) {
            return ((ILocalizable)e).LocalizeObject(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveToNextItem(object e) {
            // A false result means the collection is exhausted, and Current should not be read
            // after it.
            return ((IEnumerator)e).MoveNext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LocalizeFontSizer(object e, object o) {
            return ((FaultMonitorFontSizer)e).LocalizeObject(o);
        }

        private delegate Result ReturnResultDelegate();

        private delegate void ViewMouseClickDelegate(MouseEventArgs theArgs);

        private delegate void setColumnDelegate(string theOrder);
        public delegate void updateViewDelegate();
    }
}
