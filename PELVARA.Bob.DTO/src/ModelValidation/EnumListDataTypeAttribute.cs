using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;

namespace PELVARA.Bob.DTO.ModelValidation
{
    /// <summary>
    /// Applies the enum data type check to each element of a list, since EnumDataType does not
    /// accept a list. A null list passes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property)]
    public class EnumListDataTypeAttribute : ValidationAttribute
    {
        private readonly EnumDataTypeAttribute _itemAttribute;

        public EnumListDataTypeAttribute(Type enumType) : base("The field {0} contains an invalid value.")
        {
            _itemAttribute = new EnumDataTypeAttribute(enumType);
        }

        public override bool IsValid(object value)
        {
            if (!(value is IEnumerable items))
            {
                return _itemAttribute.IsValid(value);
            }
            foreach (var item in items)
            {
                if (!_itemAttribute.IsValid(item))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
