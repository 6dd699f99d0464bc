/*
 * A RecyclerView adapter that shows a fixed array of Addon items, each row inflated from the
 * addon_item layout and filled in by AddonViewHolder.Bind.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using PELVARA.App.Droid.Adapters.ViewHolders;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Droid.Adapters
{
    class AddonAdapter : RecyclerView.Adapter
    {
        private Addon[] _addons;

        public AddonAdapter(Addon[] addons)
        {
            _addons = addons;
        }

        public override int ItemCount
        {
            get { return _addons.Length; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((AddonViewHolder)holder).Bind(_addons[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflating with attachToRoot false lets RecyclerView attach the row itself, while the
            // parent's layout params still apply.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.addon_item, parent, false);
            var vh = new AddonViewHolder(itemView);
            
            return vh;
        }
    }
}
