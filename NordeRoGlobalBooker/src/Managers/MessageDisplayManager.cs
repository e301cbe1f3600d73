/*
 * Shows modal alert dialogs from a lazily built singleton: a one-button alert, a two-button
 * prompt, and a wide pickup prompt of which only one is held at a time. Each method sets the text
 * and optionally converts HTML, then makes the dialog non-cancelable and shows it. Only after that
 * does it look up the message view to make links clickable. The wide pickup dialog is kept in a
 * field from DisplayWidePickupPromptBox until HideWidePickupPromptBox.
 */
using System;
using Android.App;
using Android.Content;
using Android.Text.Method;
using Android.Widget;
using NordeRo.GlobalBooker.Utils;

namespace NordeRo.GlobalBooker.Managers
{
    public class MessageDisplayManager
    {
        #region Private

        static readonly Lazy<MessageDisplayManager> Lazy = new Lazy<MessageDisplayManager>(() => new MessageDisplayManager());

        /// <summary>
        /// Non-null while a wide pickup prompt is held. Pressing one of its buttons closes the
        /// dialog but leaves this field set until HideWidePickupPromptBox runs.
        /// </summary>
        AlertDialog _widePickupDialog;

        #endregion

        #region Instance helper

        public static MessageDisplayManager Instance => Lazy.Value;
        #endregion

        #region User Prompt
        public void DisplayAlertBox(string header, string body, Context context, bool isHtmlContent = false, EventHandler<DialogClickEventArgs> okHandler = null)
        {
            var builder = new AlertDialog.Builder(context);

            // With no handler the button gets an empty one, so OK just closes the dialog.
            builder.SetPositiveButton("OK", okHandler ?? ((s, e) => { }));

            builder.SetTitle(header);

            if (isHtmlContent)
                builder.SetMessage(Utils.Utils.Instance.FromHtml(body));
            else
                builder.SetMessage(body);

            // SetCancelable(false) blocks the back key and SetCanceledOnTouchOutside(false) blocks
            // outside taps, so a button is the only way to close the dialog.
            builder.SetCancelable(false);

            var dialog = builder.Create();
            dialog.SetCanceledOnTouchOutside(false);

            dialog.Show();

            // The message TextView is looked up after Show, once the dialog's views exist, so that
            // links in HTML content become clickable.
            if (isHtmlContent)
            {
                var view = dialog.FindViewById<TextView>(Android.Resource.Id.Message);
                if (view != null)
                    view.MovementMethod = LinkMovementMethod.Instance;
            }
        }

        /// <summary>
        /// Works like DisplayAlertBox but adds a negative button; both handlers are passed through
        /// as given, with no empty default.
        /// </summary>
        public void DisplayPromptBox(string header, string body, Activity context,
            EventHandler<DialogClickEventArgs> okHandler,
            EventHandler<DialogClickEventArgs> cancelHandler,
            string okText = "OK",
            string cancelText = "Cancel", bool isHtmlContent = false)
        {
            var builder = new AlertDialog.Builder(context);

            builder.SetPositiveButton(okText, okHandler);
            builder.SetNegativeButton(cancelText, cancelHandler);
            builder.SetTitle(header);

            if (isHtmlContent)
                builder.SetMessage(Utils.Utils.Instance.FromHtml(body));
            else
                builder.SetMessage(body);

            builder.SetCancelable(false);

            var dialog = builder.Create();
            dialog.SetCanceledOnTouchOutside(false);
            dialog.Show();

            if (isHtmlContent)
            {
                var view = dialog.FindViewById<TextView>(Android.Resource.Id.Message);
                if (view != null)
                    view.MovementMethod = LinkMovementMethod.Instance;
            }
        }

        public void DisplayWidePickupPromptBox(string header, string body, Activity context,
            EventHandler<DialogClickEventArgs> okHandler,
            EventHandler<DialogClickEventArgs> cancelHandler,
            string okText = "OK",
            string cancelText = "Cancel", 
            bool isHtmlContent = false)
        {
            // A second call while a dialog is held returns without showing anything, even if a
            // button has already closed the held dialog.
            if (_widePickupDialog != null)
                return;

            var builder = new AlertDialog.Builder(context);

            builder.SetPositiveButton(okText, okHandler);
            builder.SetNegativeButton(cancelText, cancelHandler);
            builder.SetTitle(header);

            if (isHtmlContent)
                builder.SetMessage(Utils.Utils.Instance.FromHtml(body));
            else
                builder.SetMessage(body);

            builder.SetCancelable(false);

            _widePickupDialog = builder.Create();
            _widePickupDialog.SetCanceledOnTouchOutside(false);

            _widePickupDialog.Show();
            
            if (isHtmlContent)
            {
                var view = _widePickupDialog.FindViewById<TextView>(Android.Resource.Id.Message);
                if (view != null)
                    view.MovementMethod = LinkMovementMethod.Instance;
            }
        }

        /// <summary>
        /// Clearing the field lets the next DisplayWidePickupPromptBox show a new dialog; with none
        /// held, this only sets the field to null.
        /// </summary>
        public void HideWidePickupPromptBox()
        {
            _widePickupDialog?.Dismiss();
            _widePickupDialog = null;
        }


        #endregion
    }
}
