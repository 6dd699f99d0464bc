/*
 * Base for purchase models: buy-state flags, a reference, the payment methods and one transaction
 * id. SwishId and NetsTransactionId exclude each other, since setting either clears the other, so
 * at most one holds a value.
 */
using PELVARA.App.Portable.Business.Enums;
using System.Collections.Generic;

namespace PELVARA.App.Portable.Models;

public abstract class TransactionModel
{
    public bool IsBuyStateValid { get; protected set; }
    public bool IsLoadingPrice { get; protected set; }
    public string Reference { get; set; }
    private string _swishId { get; set; }
    public string SwishId
    {
        get => _swishId;
        set
        {
            _swishId = value;
            _netsTransactionId = null;
        }
    }
    private string _netsTransactionId { get; set; }
    public string NetsTransactionId
    {
        get => _netsTransactionId;
        set
        {
            _netsTransactionId = value;
            _swishId = null;
        }
    }

    public IEnumerable<Paymethod> AvailablePaymentMethods { get; protected set; }
    public Paymethod SelectedPaymentMethod { get; protected set; }

    /// <summary>
    /// Setting both through their setters in turn leaves neither id set.
    /// </summary>
    public void FlushTransactionIDs()
    {
        SwishId = null;
        NetsTransactionId = null;
    }
}
