/*
 * Shows service information messages in a RecyclerView and styles each row by priority.
 * OnCreateViewHolder inflates the single cell type and wraps it in a holder that looks up its
 * views once. OnBindViewHolder passes the item at the position to that holder's Update, and
 * UpdateServiceInfo swaps the list and redraws every row.
 */
using System.Collections.Generic;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.Core.View;
using Android.Graphics;
using PELVARA.App.Portable.Models;

namespace PELVARA.App.Droid.Adapters
{
    public class ServiceInformationRecyclerAdapter : RecyclerView.Adapter
    {
        private List<ServiceInformationModel> _info;
        public bool ViewActive { get; set; }

        /// <summary>
        /// Keeps the looked-up views, so binding a recycled row needs no further FindViewById
        /// calls.
        /// </summary>
        class ServiceInformationViewHolder : RecyclerView.ViewHolder
        {
            private TextView _messageTextView;
            private ImageView _messageIcon;
            private LinearLayout _mainLayout;

            public ServiceInformationViewHolder(View view) : base(view)
            {
                _messageTextView = view.FindViewById<TextView>(Resource.Id.messageTextView);
                _messageIcon = view.FindViewById<ImageView>(Resource.Id.messageIcon);
                _mainLayout = view.FindViewById<LinearLayout>(Resource.Id.mainLayout);
            }

            /// <summary>
            /// Both branches set every field, so a recycled row never keeps the colours of its
            /// previous item. High priority shows the icon on a red-tinted row with light text. Any
            /// other value hides the icon, uses dark text and swaps the red and light tints.
            /// </summary>
            internal void Update(ServiceInformationModel serviceInformationModel)
            {
                _messageTextView.Text = serviceInformationModel.Text;
                // Priority is an int compared with the enum's value, so any unknown number falls
                // through to the default style.
                switch (serviceInformationModel.Priority)
                {
                    case (int)ServiceInformationModelPriority.High:
                    {
                        _messageIcon.Visibility = ViewStates.Visible;
                        _messageTextView.SetTextColor(ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(Resource.Color.primaryLight))));
                        ViewCompat.SetBackgroundTintList(_mainLayout, ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(Resource.Color.red))));
                        ViewCompat.SetBackgroundTintList(_messageTextView, ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(Resource.Color.primaryLight))));
                    }
                        break;
                    default:
                    {
                        _messageIcon.Visibility = ViewStates.Gone;
                        _messageTextView.SetTextColor(ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(Resource.Color.primary_material_dark))));
                        ViewCompat.SetBackgroundTintList(_mainLayout, ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(Resource.Color.primaryLight))));
                        ViewCompat.SetBackgroundTintList(_messageTextView, ColorStateList.ValueOf(new Color(Android.App.Application.Context.GetColor(Resource.Color.red))));
                    }
                        break;
                }

            }
        }

        public ServiceInformationRecyclerAdapter()
        {
            _info = new List<ServiceInformationModel>();
        }

        public override int ItemCount => _info.Count;
        

        /// <summary>
        /// The cast holds because OnCreateViewHolder only ever creates
        /// ServiceInformationViewHolder.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((ServiceInformationViewHolder)holder).Update(_info[position]);
        }

        /// <summary>
        /// Inflating with parent and false gives the cell the parent's layout parameters without
        /// attaching it, because RecyclerView attaches rows itself.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView =
                LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_service_information, parent, false);

            ServiceInformationViewHolder viewHolder = new ServiceInformationViewHolder(itemView);
            return viewHolder;
        }

        //This method lets us replace data and tell the recylcerview to display the new set
        public void UpdateServiceInfo(List<ServiceInformationModel> infos)
        {
            // Keeps the caller's list itself, so later changes to it show after the next notify.
            _info = infos;
            NotifyDataSetChanged();
        }
    }
}
