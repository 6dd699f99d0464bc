namespace PELVARA.App.Portable.Business.Enums
{
    /// <summary>
    /// The main screen's tabs, in the order of the bottom navigation menu: the value is the index
    /// of the tab's menu item.
    /// </summary>
    public enum Tab
    {
        Start = 0,
        Travel = 1,
        Tickets = 2,
        Favourites = 3,
        Company = 4
    }
}
