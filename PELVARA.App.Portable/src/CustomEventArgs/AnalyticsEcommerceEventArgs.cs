/*
 * Carries one ecommerce analytics event: a transaction with its currency, origin and destination,
 * plus a list of products that each hold code, name, price, quantity, category, brand, variant and
 * custom dimensions keyed by analytics parameter. Both constructors create empty collections, so
 * callers can add items straight away.
 */
using System;
using System.Collections.Generic;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class AnalyticsEcommerceEventArgs : EventArgs
    {
        public AnalyticsEcommerceEventArgs()
        {
            Products = new List<Product>();
        }

        public string TransactionId { get; set; }

        public string Currency { get; set; }

        public string Origin { get; set; }

        public string Destination { get; set; }

        public List<Product> Products { get; set; }

        public class Product
        {
            public Product()
            {
                CustomDimensions = new Dictionary<AnalyticsConstants.Parameter, string>();
            }

            public string Code { get; set; }

            public string Name { get; set; }

            public int Price { get; set; }

            public int Quantity { get; set; }

            public string Category { get; set; }

            public string Brand { get; set; }

            public string Variant { get; set; }

            /// <summary>
            /// Only the getter is public, so callers fill the dictionary made in the constructor
            /// rather than replace it.
            /// </summary>
            public Dictionary<AnalyticsConstants.Parameter, string> CustomDimensions { get; private set; }
        }
    }
}
