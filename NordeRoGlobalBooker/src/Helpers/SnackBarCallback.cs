/*
 * Snackbar callback that calls OnItemUndo on the adapter with the stored position when the
 * snackbar is dismissed, unless a tap on its action button dismissed it.
 */
using Android.Support.Design.Widget;
using NordeRo.GlobalBooker.Interfaces;

namespace NordeRo.GlobalBooker.Helpers
{
    public class SnackBarCallback : Snackbar.Callback
    {
        private readonly ITouchHelperAdapter _adapter;
        private readonly int _pos;

        public SnackBarCallback(ITouchHelperAdapter adapter, int pos)
        {
            _adapter = adapter;
            _pos = pos;
        }

        public override void OnDismissed(Snackbar snackbar, int evt)
        {
            base.OnDismissed(snackbar, evt);
            // A timeout, a swipe or a newer snackbar replacing this one all lead to the undo call;
            // only the action-button dismissal skips it.
            if (evt != Snackbar.Callback.DismissEventAction)
            {
                _adapter.OnItemUndo(_pos);
            }
        }

        public override void OnShown(Snackbar snackbar)
        {
            base.OnShown(snackbar);
        }
    }
}
