using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// LblDetail stays null for Card holders because their layout has no value view.
    /// </summary>
    public class SettingsViewHolder : RecyclerView.ViewHolder
    {
        public ImageView SettingImage{ get;  }
        public TextView LblTitle{ get;  }
        public TextView LblDetail{ get;  }

        public SettingsViewHolder(View itemView, SettingType settingType, Action<int> listener) : base(itemView)
        {
            if (settingType == SettingType.Card)
            {
                SettingImage = itemView.FindViewById<ImageView>(Resource.Id.imgSettings);
                LblTitle = itemView.FindViewById<TextView>(Resource.Id.txtTitle);
                itemView.Click += (s, e) => listener(AdapterPosition);
            }
            else
            {
                SettingImage = itemView.FindViewById<ImageView>(Resource.Id.imgSettings);
                LblTitle = itemView.FindViewById<TextView>(Resource.Id.txtTitle);
                LblDetail = itemView.FindViewById<TextView>(Resource.Id.txtValue);
                itemView.Click += (s, e) => listener(AdapterPosition);
            }
        }
    }
}
