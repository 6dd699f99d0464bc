/*
 * Callbacks a web view uses toward its owner: store a transaction id, start an intent for a
 * response code, close with a Result.
 */
using Android.App;
using Android.Content;

namespace PELVARA.App.Droid.Framework.Views;

public interface INetsWebViewOwner
{
    void SetTransactionId(string transactionId);
    void StartActivityFromIntent(Intent intent, int responseCode);
    void CloseWeb(Result result);
}
