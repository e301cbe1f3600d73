/*
 * Builds the share screen from GlobalBookerModel.ShareSettings, which are read once when the view
 * is created. The heading, details and promo code go into text views. Four share targets each
 * start an external activity. Twitter, SMS and email send the combined message-and-link text,
 * while Facebook receives only the link.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// Shares the app with the texts the service gives (GlobalBookerModel.ShareSettings, fetched
    /// at sign-in): by Facebook, Twitter, text message or email. Each sends the message followed
    /// by the link.
    /// </summary>
    public class ShareFragment : Android.Support.V4.App.Fragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ShareFragment, null);
            var shareSettings = GlobalBookerModel.Instance.ShareSettings;
            // Joins message and URL with a space and trims the result. With no settings both parts
            // are null, so the text becomes an empty string. With the message "Try it" and no URL,
            // "Try it " trims to "Try it".
            var shareText = (shareSettings?.Message + " " + shareSettings?.URL).Trim();

            // The activity closes on the up arrow.
            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            view.FindViewById<TextView>(Resource.Id.tvShareHeading).Text = shareSettings?.Heading;
            view.FindViewById<TextView>(Resource.Id.tvShareDetails).Text = shareSettings?.Details;
            view.FindViewById<TextView>(Resource.Id.tvSharePromocode).Text = shareSettings?.PromoCode;

            // Facebook's sharer takes only the escaped URL. A missing URL becomes an empty
            // parameter rather than the text "null".
            view.FindViewById<FacebookShareView>(Resource.Id.facebookShareView).Click += (sender, args) =>
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(shareSettings?.URL ?? string.Empty))));

            // The whole share text is escaped into the tweet parameter, so spaces and symbols in
            // the message survive the query string.
            view.FindViewById<TwitterShareView>(Resource.Id.twitterShareView).Click += (sender, args) =>
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(shareText))));

            view.FindViewById<MessageShareView>(Resource.Id.messageShareView).Click += (sender, args) =>
            {
                // ActionSendto with a bare "smsto:" leaves the choice of recipient to the
                // messaging app. The text travels in the "sms_body" extra.
                var intent = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("smsto:"));
                intent.PutExtra("sms_body", shareText);
                StartActivity(intent);
            };

            view.FindViewById<EmailShareView>(Resource.Id.emailShareView).Click += (sender, args) =>
            {
                // A bare "mailto:" limits the chooser to email apps. Subject and body are passed
                // as the standard extras.
                var intent = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("mailto:"));
                intent.PutExtra(Intent.ExtraSubject, shareSettings?.Subject);
                intent.PutExtra(Intent.ExtraText, shareText);
                StartActivity(Intent.CreateChooser(intent, Resources.GetString(Resource.String.share_app)));
            };

            return view;
        }
    }
}
