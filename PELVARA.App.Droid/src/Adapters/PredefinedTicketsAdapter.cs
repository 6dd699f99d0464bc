/*
 * Feeds predefined products and groups into a RecyclerView by inflating ticket_item rows as
 * PredefinedTicketViewHolder and binding each item by position. Each holder receives OnClick,
 * which turns a tapped position into an ItemClicked event carrying the item's id, type and a group
 * flag.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using PELVARA.App.Droid.Cards.PredefinedProductsCard;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.CustomEventArgs;

namespace PELVARA.App.Droid.Adapters;

public class PredefinedTicketsAdapter : RecyclerView.Adapter
{
    public event EventHandler<PredefinedPresentationEventArgs> ItemClicked;

    private IList<IPredefinedPresentation> _data;

    public IList<IPredefinedPresentation> Data
    {
        get => _data;
        set
        {
            _data = value;
            // Assigning a new list redraws every row at once.
            NotifyDataSetChanged();
        }
    }

    public override int ItemCount => _data.Count;

    public PredefinedTicketsAdapter()
    {
        _data = new List<IPredefinedPresentation>();
    }

    public PredefinedTicketsAdapter(IEnumerable<IPredefinedPresentation> data)
    {
        // ToList copies the sequence, so later changes to the caller's collection do not change
        // the rows.
        _data = data.ToList();
    }

    public void OnClick(int postion)
    {
        var presentation = Data[postion];
        // A product raises the event with the group flag false and a group with it true; any other
        // item raises nothing.
        if (presentation is PredefinedProduct p)
            ItemClicked?.Invoke(this, new PredefinedPresentationEventArgs(p.Id, p.Type, false));

        if (presentation is PredefinedGroup g)
            ItemClicked?.Invoke(this, new PredefinedPresentationEventArgs(g.Id, g.Type, true));
    }

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        var t = (PredefinedTicketViewHolder)holder;
        t.Bind(_data[position]);
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        var view = LayoutInflater.From(parent.Context)
            .Inflate(Resource.Layout.ticket_item, parent, false);
        return new PredefinedTicketViewHolder(view, OnClick);
    }
}
