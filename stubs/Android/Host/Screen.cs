// The screen as text, and the user's actions on it: what the host example prints and types, and
// what tests call in-process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    internal static class ScreenWriter
    {
        public static string Write()
        {
            var text = new StringBuilder();
            var top = Device.TopActivity;
            if (top == null)
            {
                text.AppendLine("(no activity: the app has closed)");
            }
            else
            {
                text.AppendLine("[" + top.GetType().Name + "]");
                Walk(top.Window.DecorView, 1, text);
                foreach (var dialog in Device.OpenDialogs.Where(d => d.Owner == top))
                {
                    text.AppendLine("[dialog]");
                    Walk(dialog.Content, 1, text);
                }
            }
            lock (Device.Toasts)
            {
                foreach (var toast in Device.Toasts)
                    text.AppendLine("(toast) " + toast);
                Device.Toasts.Clear();
            }
            lock (Device.OpenedIntents)
            {
                foreach (var intent in Device.OpenedIntents)
                    text.AppendLine("(opened) " + intent);
                Device.OpenedIntents.Clear();
            }
            lock (Device.Crashes)
            {
                foreach (var crash in Device.Crashes)
                    text.AppendLine("(crash) " + crash.GetType().Name + ": " + crash.Message);
                Device.Crashes.Clear();
            }
            return text.ToString();
        }

        private static void Walk(View view, int depth, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible || view.IsCovered)
                return;
            var line = Describe(view);
            if (line != null)
            {
                text.Append(' ', depth * 2).AppendLine(line);
                depth++;
            }
            int index = 0;
            foreach (var child in view.Children)
            {
                if (view is Android.Support.V7.Widget.RecyclerView && child.Visibility == ViewStates.Visible)
                {
                    text.Append(' ', depth * 2).AppendLine("#" + index++);
                    Walk(child, depth + 1, text);
                }
                else
                {
                    Walk(child, depth, text);
                }
            }
        }

        private static string Describe(View view)
        {
            var name = Device.Resources.IdName(view.Id);
            if (view is Android.Support.V7.Widget.RecyclerView list)
                return (name ?? "list") + $" ({list.ChildCount} items)";
            var text = view.ScreenText;
            if (!string.IsNullOrEmpty(text))
                return (name == null ? string.Empty : name + ": ") + "\"" + text.Replace("\n", "\\n") + "\"" + (view.Enabled ? string.Empty : " (disabled)");
            if (name != null && (view.HasClickHandlers || !(view is ViewGroup)))
                return name + (view.Enabled ? string.Empty : " (disabled)");
            return null;
        }

        public static IEnumerable<string> Texts(View view) => view == null
            ? Enumerable.Empty<string>()
            : view.Descendants().Where(v => v.IsShown).Select(v => v.ScreenText).Where(t => !string.IsNullOrEmpty(t));
    }

    /// <summary>
    /// What a user does on the phone. Each action runs on the UI thread, then waits until the app
    /// has settled (no web request in flight, nothing due on the UI thread).
    /// </summary>
    public static class Phone
    {
        public static string Screen()
        {
            Device.WaitIdle();
            return Device.Run(ScreenWriter.Write);
        }

        /// <summary>
        /// A tap on a view that takes no clicks goes to the nearest parent that does, as a touch
        /// does on a phone.
        /// </summary>
        public static void Tap(string id) => Act(() =>
        {
            var view = Find(id);
            while (!view.TakesTaps && view.Parent is View parent)
                view = parent;
            view.PerformClick();
        });

        /// <summary>
        /// The user closes the app and opens it again from the launcher.
        /// </summary>
        public static void Restart() => Device.Restart();

        /// <summary>
        /// Types into a text field; on a rating bar the text is the number of stars touched, on a
        /// number picker the entry (or, without entries, the value) the wheel is turned to, on a
        /// time picker the HH:MM its hour and minute wheels are turned to.
        /// </summary>
        public static void Type(string id, string text) => Act(() =>
        {
            switch (Find(id))
            {
                case RatingBar ratingBar:
                    ratingBar.SetRating(float.Parse(text, System.Globalization.CultureInfo.InvariantCulture), true);
                    return;
                case NumberPicker picker:
                    var index = Array.IndexOf(picker.DisplayedValues ?? new string[0], text);
                    picker.Value = index >= 0 ? picker.MinValue + index : int.TryParse(text, out var value) ? value : throw new InvalidOperationException(id + " has no entry '" + text + "'");
                    return;
                case TimePicker timePicker:
                    var time = TimeSpan.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                    timePicker.Hour = time.Hours;
                    timePicker.Minute = time.Minutes;
                    return;
            }
            var view = Find(id) as TextView ?? throw new InvalidOperationException(id + " is not a text field");
            view.RequestFocus();
            view.Type(text);
        });

        /// <summary>
        /// Presses the keyboard's action key (Go, Next, Done) in a text field.
        /// </summary>
        public static void Enter(string id) => Act(() =>
        {
            var field = (TextView)Find(id);
            field.OnEditorAction(field.ImeOptions == 0 ? Android.Views.InputMethods.ImeAction.Done : field.ImeOptions);
        });

        public static void Item(string listId, int position) => Act(() =>
        {
            var list = Find(listId) as Android.Support.V7.Widget.RecyclerView ?? throw new InvalidOperationException(listId + " is not a list");
            var item = list.GetChildAt(position) ?? throw new InvalidOperationException(listId + " has no item " + position);
            var target = item.HasClickHandlers ? item : item.Descendants().FirstOrDefault(v => v.HasClickHandlers && v.IsOnScreen) ?? item;
            target.PerformClick();
        });

        /// <summary>
        /// Swipes the list item at the position to the left (remove).
        /// </summary>
        public static void Swipe(string listId, int position) => Act(() =>
        {
            var list = Find(listId) as Android.Support.V7.Widget.RecyclerView ?? throw new InvalidOperationException(listId + " is not a list");
            if (list.TouchHelper?.Swipe(list, position) != true)
                throw new InvalidOperationException(listId + " item " + position + " cannot be swiped");
        });

        public static void Menu(string itemId) => Act(() => Device.SelectMenuItem(itemId));

        public static void Back() => Act(() =>
        {
            var dialog = Device.OpenDialogs.LastOrDefault(d => d.Owner == Device.TopActivity);
            if (dialog != null)
                dialog.OnBackPressed();
            else
                Device.TopActivity?.OnBackPressed();
        });

        /// <summary>
        /// The user drags the visible map so that its centre is at the given point.
        /// </summary>
        public static void Map(double latitude, double longitude) => Act(() =>
        {
            var map = Android.Gms.Maps.GoogleMap.Shown.LastOrDefault() ?? throw new InvalidOperationException("no map on screen");
            map.UserMove(latitude, longitude);
        });

        /// <summary>
        /// The device's position changes (and becomes the last known location).
        /// </summary>
        public static void Location(double latitude, double longitude) => Act(() => Device.SetLocation(latitude, longitude));

        public static void DenyPermissions() => Device.DenyPermissions = true;

        public static void Link(string url)
        {
            Device.OpenLink(url);
            Device.WaitIdle();
        }

        public static void Wait(int millis)
        {
            Thread.Sleep(millis);
            Device.WaitIdle();
        }

        /// <summary>
        /// True when a view with that id is shown on the top layer.
        /// </summary>
        public static bool Shows(string id) => Device.Run(() => FindOrNull(id) != null);

        /// <summary>
        /// The text of the shown view with that id, or null.
        /// </summary>
        public static string Text(string id) => Device.Run(() => (FindOrNull(id) as TextView)?.Text);

        /// <summary>
        /// Waits until the condition on the screen text holds; returns the last screen.
        /// </summary>
        public static string WaitFor(Func<string, bool> condition, int timeoutMillis = 30000)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            string screen;
            while (!condition(screen = Device.Run(ScreenWriter.Write)) && watch.ElapsedMilliseconds < timeoutMillis)
                Thread.Sleep(100);
            return screen;
        }

        private static void Act(Action action)
        {
            Device.WaitIdle();
            Device.Run(action);
            Device.WaitIdle();
        }

        private static IEnumerable<View> Layers()
        {
            var top = Device.TopActivity;
            var dialogs = Device.OpenDialogs.Where(d => d.Owner == top).Select(d => d.Content).Reverse().ToList();
            return top == null ? dialogs : dialogs.Append(top.Window.DecorView);
        }

        private static View FindOrNull(string id) => Layers()
            .Select(layer => layer.Descendants().FirstOrDefault(v => v.IsOnScreen && Device.Resources.IdName(v.Id) == id))
            .FirstOrDefault(v => v != null);

        private static View Find(string id) => FindOrNull(id) ?? throw new InvalidOperationException("no view '" + id + "' on the screen");
    }
}
