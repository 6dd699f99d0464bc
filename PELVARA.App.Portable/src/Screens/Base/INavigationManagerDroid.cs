using System;
using System.Threading;
using PELVARA.App.Portable.Business.Enums;

namespace PELVARA.App.Portable.Screens.Base
{
    /// <summary>
    /// The app's navigation between tabs and the cards of type <typeparamref name="T"/> shown over
    /// them, with its modals.
    /// </summary>
    public interface INavigationManagerDroid<T>
    {
        /// <summary>
        /// The card on top, or null when only a tab is showing.
        /// </summary>
        T CurrentCard { get; }

        void Show(T cardFragment, bool putCurrentOnStack = false, bool recreating = false);

        void ChangeTabTo(Tab tab);

        /// <summary>
        /// A token for a map update; handing out a new one cancels the one before it.
        /// </summary>
        CancellationToken GetTokenForMapUpdate();

        void ShowErrorModal(string message);

        void ShowMessageModal(string title, string message, EventHandler onConfirm = null);

        void ShowConfirmModal(string title, string message, EventHandler onConfirm, EventHandler onCancel = null);

        void ShowLoaderModal(string title, string message = "");

        void HideLoaderModal();

        void InterruptAndAnnounce(string message);
    }
}
