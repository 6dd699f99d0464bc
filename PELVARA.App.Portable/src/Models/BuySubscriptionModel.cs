/*
 * Holds the form state for buying a subscription. SetSubscriptionData fills in the product
 * category, traveller categories and zones, then throws if any of them is missing or Nets is not
 * an allowed payment method. IsValid gates the purchase by requiring an email address that parses,
 * a selected traveller category, a known price and accepted terms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVARA.App.Portable.Business.Entities;

namespace PELVARA.App.Portable.Models
{
	public class BuySubscriptionModel
	{
		/// <summary>
		/// The value -1 means nothing is selected yet, and TotalAmount100 uses -1 in the same way
		/// for a price that is not yet known.
		/// </summary>
		private int _selectedTravellerCategory = -1;
		public int TotalAmount100 = -1;
		public bool TermsAccepted = false;
		public EventHandler ValueChanged = delegate { };
		public List<TravellerItemModel> TravellerCategories;
		public IEnumerable<ZonePresentation> ZonePresentations;
		public ProductCategory ProductCategory;
		public List<ProductOffer> Offers { get; set; } = new List<ProductOffer>();
		public string EmailAdress;
		public double ValidityInSeconds { get; set; } = -1;
		public int SelectedTravellerCategory
		{
			get => this._selectedTravellerCategory;
			set
			{
				// Selecting a different category clears the price, so IsValid stays false until a
				// new total is set. Setting the same category again keeps the price.
				if (_selectedTravellerCategory != value) TotalAmount100 = -1;
				_selectedTravellerCategory = value;
			}
		}

		public bool IsValid => IsEmailValid(EmailAdress) && SelectedTravellerCategory >= 0 && TotalAmount100 >= 0 && TermsAccepted;

		public List<int> OfferIDs => Offers.Select(x => x.Id).ToList();

		public BuySubscriptionModel()
		{ }
		public BuySubscriptionModel(BuyableProductCategory buyableProductCategory, IEnumerable<ZonePresentation> zones)
		{
			SetSubscriptionData(buyableProductCategory, zones);
		}

		public void SetSubscriptionData(BuyableProductCategory buyableProductCategory, IEnumerable<ZonePresentation> zones)
		{
			this.ZonePresentations = zones;
			this.ProductCategory = buyableProductCategory?.ProductCategory;
			// A null buyableProductCategory leaves both fields null, and the ProductCategory check
			// below then throws before Count is read.
			this.TravellerCategories = buyableProductCategory?.TravellerCategories.Select(t => new TravellerItemModel(t, 0)).ToList();

			// The fields are assigned before these checks, so a call that throws still leaves the
			// new, partial values in place.
			if (ProductCategory == null)
				throw new Exception("No ProductCategory found");
			if (!(TravellerCategories.Count > 0))
				throw new Exception("No TravellerCategories found");
			if (!buyableProductCategory.Paymethods.Any(pm => pm == Business.Enums.Paymethod.Nets))
				throw new Exception("BuyableProductCategory does not contain nets payment");
		}

		private static bool IsEmailValid(string emailaddress)
		{
			if (String.IsNullOrWhiteSpace(emailaddress)) return false;

			try
			{
				// A FormatException from MailAddress marks the address invalid, and the parsed
				// object is discarded.
				var addr = new System.Net.Mail.MailAddress(emailaddress);
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
		}

	

	}
}
