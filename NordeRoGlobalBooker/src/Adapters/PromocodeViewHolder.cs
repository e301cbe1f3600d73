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
using NordeRo.GlobalBooker.CustomControl;
using Android.App;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// Holds whichever views its view type needs; properties for other row kinds stay null, so
    /// callers must pick them by the same view type.
    /// </summary>
    public class PromocodeViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// View types double as fixed row positions: 0 free-form code, 1 credit header, 2 credit
        /// status, 3 current promotions header.
        /// </summary>
        private int _creditStatusHeaderIndex = 1;
        private int _creditStatusIndex = 2;
        private int _currentPromotionsHeaderIndex = 3;
        private int _freeformPromotionIndex = 0;

        public EditText LblFreeFormPromocode{ get;  }
        public CheckBox ChkPromoCode{ get;  }

        public TextView LblHeader{ get;  }

        public InfoView InfoView{ get;  }

        public TextView LblTitle{ get;  }
        public TextView LblSubTitle{ get;  }

        public TextView LblOnly{ get;  }

        /// <summary>
        /// customerPromotionsHeaderIndex splits current promotions from customer promotions; with
        /// it at 7, types 4 to 6 are current promotion rows and types above 7 are customer
        /// promotion rows.
        /// </summary>
        public PromocodeViewHolder(View itemView, int viewType, Action<int> listener, int customerPromotionsHeaderIndex) : base(itemView)
        {
            var _customerPromotionsHeaderIndex = customerPromotionsHeaderIndex;
            if (viewType == _freeformPromotionIndex)
            {
                LblFreeFormPromocode = itemView.FindViewById<EditText>(Resource.Id.txtFreeFormPromocode);
                ChkPromoCode = itemView.FindViewById<CheckBox>(Resource.Id.chkPromoCode);
                // Touching the text box forwards to the row click, so typing a code also reports
                // the row to the listener.
                LblFreeFormPromocode.Touch += (sender, args) => { args.Handled = false; if (args.Event.Action == MotionEventActions.Up) itemView.PerformClick(); };
                // AdapterPosition is read at click time, not at bind time, so the listener gets
                // the row's current position.
                itemView.Click += (s, e) => listener(AdapterPosition);
            }
            else if (viewType == _creditStatusHeaderIndex)
            {
                LblHeader = itemView.FindViewById<TextView>(Resource.Id.lblHeader);
            }
            else if (viewType == _creditStatusIndex)
            {
                InfoView = itemView.FindViewById<InfoView>(Resource.Id.infoIcon);
                itemView.Click += (s, e) => listener(AdapterPosition);
            }
            else if (viewType == _currentPromotionsHeaderIndex)
            {
                LblHeader = itemView.FindViewById<TextView>(Resource.Id.lblHeader);
            }
            else if (viewType > _currentPromotionsHeaderIndex && viewType < _customerPromotionsHeaderIndex)
            {
                LblTitle = itemView.FindViewById<TextView>(Resource.Id.lblTitle);
                LblSubTitle = itemView.FindViewById<TextView>(Resource.Id.lblSubTitle);
                LblOnly = itemView.FindViewById<TextView>(Resource.Id.lblOnly);
                ChkPromoCode = itemView.FindViewById<CheckBox>(Resource.Id.chkPromoCode);
                itemView.Click += (s, e) => listener(AdapterPosition);
            }
            else if (viewType == _customerPromotionsHeaderIndex)
            {
                LblHeader = itemView.FindViewById<TextView>(Resource.Id.lblHeader);
            }
            else
            {
                LblTitle = itemView.FindViewById<TextView>(Resource.Id.lblTitle);
                LblSubTitle = itemView.FindViewById<TextView>(Resource.Id.lblSubTitle);
                LblOnly = itemView.FindViewById<TextView>(Resource.Id.lblOnly);
                ChkPromoCode = itemView.FindViewById<CheckBox>(Resource.Id.chkPromoCode);
                itemView.Click += (s, e) => listener(AdapterPosition);
            }
        }
    }
}
