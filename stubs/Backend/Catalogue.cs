// Backend stand-in: products, prices, zones, predefined products and voucher codes, read from Data/products.json.
using Newtonsoft.Json;
using PELVARA.Api.DTO.Error;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.PredefinedProduct;
using PELVARA.Bob.DTO.Zones;
using PredefinedProductDto = PELVARA.Bob.DTO.PredefinedProduct.PredefinedProduct;

namespace PELVARA.Backend;

/// <summary>A product category with its prices: Prices[travellerCategoryId][zoneCount - 1] in hundredths.</summary>
public sealed class CategoryData
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public int IconId { get; set; }
    public string Description { get; set; } = "";
    public List<int> TrafficTypeIds { get; set; } = new();
    public List<Paymethod> Paymethods { get; set; } = new();
    public List<ActivationType> ActivationTypes { get; set; } = new();
    public int ValidSeconds { get; set; }
    public int Activations { get; set; } = 1;
    public ActivationStartMode StartMode { get; set; } = ActivationStartMode.Minute;
    public int ActivationLimitMinutes { get; set; }
    public bool Subscription { get; set; }
    public Dictionary<int, List<int>> Prices { get; set; } = new();
    /// <summary>The add-ons sold with the category, and their prices per unit in hundredths (a ticked box is one unit).</summary>
    public List<Addon> Addons { get; set; } = new();
    public Dictionary<int, int> AddonPrices { get; set; } = new();
}

/// <summary>A predefined product: a category sold for fixed zones.</summary>
public sealed class PredefinedData
{
    public PredefinedType Type { get; set; }
    public int Id { get; set; }
    public string Title { get; set; } = "";
    public string Subtitle { get; set; } = "";
    public int CategoryId { get; set; }
    public List<int> ZoneIds { get; set; } = new();
    /// <summary>The group it is shown in, or null for the top level.</summary>
    public int? GroupId { get; set; }
}

/// <summary>A voucher or hospital code and the ticket it gives.</summary>
public sealed class VoucherData
{
    public string Code { get; set; } = "";
    public bool Hospital { get; set; }
    public int CategoryId { get; set; }
    public int TravellerCategoryId { get; set; }
    public List<int> ZoneIds { get; set; } = new();
    public int Tickets { get; set; } = 1;
}

/// <summary>
/// The product catalogue. Prices depend on the category, the traveller category and the number of zones.
/// </summary>
public sealed class Catalogue
{
    public List<ZonePresentationV2> Zones { get; set; } = new();
    public List<TravellerCategory> TravellerCategories { get; set; } = new();
    public List<CategoryData> Categories { get; set; } = new();
    public List<PredefinedData> Predefined { get; set; } = new();
    /// <summary>Groups of predefined products (their products name them by GroupId).</summary>
    public List<PredefinedProductGroup> Groups { get; set; } = new();
    public List<VoucherData> Vouchers { get; set; } = new();

    public static Catalogue Load(string path) => JsonConvert.DeserializeObject<Catalogue>(File.ReadAllText(path))!;

    public CategoryData Category(int id) => Categories.FirstOrDefault(c => c.Id == id)
        ?? throw Api.Error(BackendErrorCode.InvalidTicketType, $"No product category {id}.");

    public List<ZonePresentationV2> ZonesFor(IEnumerable<int> ids)
    {
        var zones = ids.Distinct().Select(id => Zones.FirstOrDefault(z => z.ZoneId == id)).ToList();
        if (zones.Count == 0) throw Api.Error(BackendErrorCode.NoZonesSpecified, "No zones given.");
        if (zones.Contains(null)) throw Api.Error(BackendErrorCode.NoTicketTypeForZones, "Unknown zone.");
        return zones!;
    }

    public TravellerCategory Traveller(int id) => TravellerCategories.FirstOrDefault(t => t.Id == id)
        ?? throw Api.Error(BackendErrorCode.ValidationError, $"No traveller category {id}.");

    /// <summary>The price of one traveller of the category over that many zones.</summary>
    public int Price(CategoryData category, int travellerCategoryId, int zoneCount)
    {
        if (!category.Prices.TryGetValue(travellerCategoryId, out var prices))
            throw Api.Error(BackendErrorCode.InvalidPrice, "The category has no price for that traveller.");
        if (zoneCount < 1 || zoneCount > prices.Count)
            throw Api.Error(BackendErrorCode.NoTicketTypeForZones, "The category is not sold for that many zones.");
        return prices[zoneCount - 1];
    }

    /// <summary>The categories sold over the given zones, for any of the traffic types (all when none are named).</summary>
    public List<BuyableProductCategory> Buyable(IList<int>? trafficTypeIds, int zoneCount, bool withSubscriptions = true) =>
        Categories.Where(c => (trafficTypeIds == null || trafficTypeIds.Count == 0 || c.TrafficTypeIds.Intersect(trafficTypeIds).Any())
                              && c.Prices.Values.Any(p => zoneCount >= 1 && zoneCount <= p.Count)
                              && (withSubscriptions || !c.Subscription))
            .Select(ToBuyable).ToList();

    public BuyableProductCategory ToBuyable(CategoryData c) => new()
    {
        ProductCategory = ToProductCategory(c),
        TravellerCategories = TravellerCategories.Where(t => c.Prices.ContainsKey(t.Id)).ToList(),
        Paymethods = c.Paymethods,
        ActivationTypes = c.ActivationTypes,
        Addons = c.Addons
    };

    public static ProductCategory ToProductCategory(CategoryData c) => new()
    {
        Id = c.Id, Name = c.Name, IconId = c.IconId, Description = c.Description,
        UsageTypes = new List<CategoryUsageType> { CategoryUsageType.App },
        PropertyDictionary = new Dictionary<string, string>()
    };

    public PredefinedProductResponse PredefinedFor(IList<PredefinedType> types) => new()
    {
        PredefinedProductTypes = types.Distinct().Select(type => new PredefinedProductType
        {
            Type = type,
            Groups = Groups.Where(g => Predefined.Any(p => p.Type == type && p.GroupId == g.Id)).Select(g => new PredefinedProductGroup
            {
                Id = g.Id, Title = g.Title, Subtitle = g.Subtitle, Description = g.Description, IconId = g.IconId, Sort = g.Sort,
                Products = Predefined.Where(p => p.Type == type && p.GroupId == g.Id).Select(ToPredefined).ToList()
            }).ToList(),
            Products = Predefined.Where(p => p.Type == type && p.GroupId == null).Select(ToPredefined).ToList()
        }).ToList()
    };

    private PredefinedProductDto ToPredefined(PredefinedData p, int i)
    {
        var category = Category(p.CategoryId);
        return new PredefinedProductDto
        {
            Id = p.Id, Title = p.Title, Subtitle = p.Subtitle, Description = category.Description,
            IconId = category.IconId, Sort = i, IsActive = true,
            BuyableProductCategories = new List<BuyableProductCategory> { ToBuyable(category) },
            Zones = ZonesFor(p.ZoneIds),
            FareCategories = category.Prices.Keys.ToList(),
            ProductProperties = new List<int>()
        };
    }
}
