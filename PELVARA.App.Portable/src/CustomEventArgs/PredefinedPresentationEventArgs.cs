/*
 * Describes what a predefined presentation should show: an id, a predefined product type, and four
 * flags marking it as a group, product, hospital or voucher entry. The flags default to false and
 * are independent, so nothing here stops more than one being true.
 */
using System;
using PELVARA.Bob.DTO;
using PredefinedProduct = PELVARA.Bob.DTO.PredefinedProduct;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class PredefinedPresentationEventArgs : EventArgs
    {
        public PredefinedPresentationEventArgs(int id, PredefinedProduct.PredefinedType type, bool isGroup = false, bool isProduct = false, bool isHospital = false, bool isVoucher = false)
        {
            Id = id;
            Type = type;
            IsGroup = isGroup;
            IsProduct = isProduct;
            IsHospital = isHospital;
            IsVoucher = isVoucher;
        }
        public int Id { get; }

        public bool IsGroup { get; }

        public bool IsProduct { get; }
        
        public bool IsHospital { get; }

        public bool IsVoucher { get; }

        public PredefinedProduct.PredefinedType Type { get; }
    }
}
