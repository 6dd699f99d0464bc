/*
 * Contract for a pager control that raises ShowTicket with ShowTicketEventArgs when a favorite
 * ticket should be shown.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using AndroidX.Core.Content;
using PELVARA.App.Droid.CustomEventArgs;
using Java.Interop;

namespace PELVARA.App.Droid.Controls;

public interface IPagerFavoriteTicket
{
    event EventHandler<ShowTicketEventArgs> ShowTicket;
}
