/*
 * A predefined product that can be stored with sqlite-net. Each collection exists twice: as a JSON
 * string column and as a typed [Ignore] property. Because sqlite-net skips the [Ignore]
 * properties, only the Json strings reach the table.
 */
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.Bob.DTO;
using PELVARA.Bob.DTO.BellaProduct;
using PELVARA.Bob.DTO.PredefinedProduct;
using PELVARA.Bob.DTO.Zones;

namespace PELVARA.App.Portable.Business.Entities
{
    public class PredefinedProduct : IPredefinedPresentation
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Description { get; set; }
        public int IconId { get; set; }
        public int Sort { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Nullable, so a product may belong to no group.
        /// </summary>
        public int? GroupId { get; set; }

        public PredefinedType Type { get; set; }

        public string ZonesJson { get; set; }
        public string ProductCategoriesJson { get; set; }
        public string FareCategoriesJson { get; set; }
        public string ProductPropertiesJson { get; set; }

        /// <summary>
        /// These have no initializer and are not loaded by sqlite-net, so they stay null after a
        /// read until something assigns them.
        /// </summary>
        [Ignore] public IEnumerable<ZonePresentationV2> Zones { get; set; }

        [Ignore]
        public IEnumerable<BuyableProductCategory> BuyableProductCategories { get; set; }

        [Ignore] public IEnumerable<int> FareCategories { get; set; }

        [Ignore] public IEnumerable<int> ProductProperties { get; set; }

        public bool IsGroup => false;
    }
}
