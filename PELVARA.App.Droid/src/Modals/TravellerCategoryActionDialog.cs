using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.App.Droid.Adapters;
using PELVARA.App.Portable.Models;

namespace PELVARA.App.Droid.Modals
{
    /// <summary>
    /// Lets the user choose how many travellers of each category, within the selection model's
    /// total and per-category limits. OK hands back the model as chosen through ValueChanged;
    /// Cancel puts every count back as it was when the dialog opened and hands that back through
    /// CancelClickEventHandler.
    /// </summary>
    public class TravellerCategoryActionDialog : ModalActionDialog<TravellerItemModel>
    {
        public event EventHandler<TravellerSelectionModel> ValueChanged = delegate { };
        public event EventHandler<TravellerSelectionModel> CancelClickEventHandler = delegate { };

        private readonly TravellerSelectionModel _selectionModel;
        /// <summary>
        /// The counts at opening, by item index, so Cancel can restore them.
        /// </summary>
        private readonly int[] _originalCounts;

        public TravellerCategoryActionDialog(string title, TravellerSelectionModel selectionModel)
        {
            _messageTitle = title;
            _selectionModel = selectionModel;
            _listData = selectionModel.TravellerItems.ToArray();
            _originalCounts = _listData.Select(item => item.NumberOfTravellers).ToArray();
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var dialog = base.OnCreateDialog(savedInstanceState);
            _recyclerView.SetAdapter(new TravellerRecyclerViewAdapter(_selectionModel));
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
            _recyclerView.AddItemDecoration(new CustomMarginItemDivider(_recyclerView.Context, 47));
            return dialog;
        }

        public override void OkAction(object sender, EventArgs e)
        {
            // Raised before the dialog closes, as TrafficTypeActionDialog does.
            ValueChanged?.Invoke(this, _selectionModel);
            base.OkAction(sender, e);
        }

        /// <summary>
        /// The cancel button: the items are the caller's own objects, so their counts are put
        /// back before a fresh model over them is handed back.
        /// </summary>
        public override void Dismiss(object sender, EventArgs e)
        {
            for (int i = 0; i < _listData.Length; i++)
            {
                _listData[i].NumberOfTravellers = _originalCounts[i];
            }

            CancelClickEventHandler?.Invoke(this, new TravellerSelectionModel(_listData.ToList(),
                _selectionModel.MaxNumberOfTravellers, _selectionModel.IndividualMaxNumberOfTravellers));
            base.Dismiss(sender, e);
        }

        /// <summary>
        /// One counter row per traveller category. Plus and minus change the selection model, and
        /// after each change every row's buttons are enabled by the model's limits.
        /// </summary>
        private class TravellerRecyclerViewAdapter : RecyclerView.Adapter
        {
            private readonly TravellerSelectionModel _model;
            private readonly List<TravellerViewHolder> _holders = new List<TravellerViewHolder>();

            public TravellerRecyclerViewAdapter(TravellerSelectionModel model)
            {
                _model = model;
            }

            public override int ItemCount => _model.TravellerItems.Count;

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.traveller_item, parent, false);
                var holder = new TravellerViewHolder(itemView);
                // The counter raises these before it changes its own value, so only the model is
                // changed here and the rows are not rebound.
                holder.TravelerAdded += (s, position) =>
                {
                    _model.AddTraveller(_model.TravellerItems[position].TravellerCategory);
                    UpdateButtons();
                };
                holder.TravelerSubtracted += (s, position) =>
                {
                    _model.SubtractTraveller(_model.TravellerItems[position].TravellerCategory);
                    UpdateButtons();
                };
                _holders.Add(holder);
                return holder;
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var travellerHolder = (TravellerViewHolder)holder;
                travellerHolder.Bind(_model.TravellerItems[position], position);
                UpdateButtons(travellerHolder);
            }

            private void UpdateButtons()
            {
                foreach (var holder in _holders)
                {
                    UpdateButtons(holder);
                }
            }

            private void UpdateButtons(TravellerViewHolder holder)
            {
                if (holder.TravellerCategory == null)
                    return;

                holder.PlusEnabled = _model.CheckIfAddEnabled(holder.TravellerCategory.Id);
                holder.MinusEnabled = _model.CheckIfSubtractionEnabled(holder.TravellerCategory.Id);
            }
        }
    }
}
