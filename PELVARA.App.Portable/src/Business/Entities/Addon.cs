/*
 * Turns a product addon DTO into the app's Addon through an explicit cast: the fields are copied,
 * the DTO's type number is cast to AddonType, and the two parse steps then run on the new addon.
 * After that, each assignment to Value that differs from the stored string raises
 * AddonChangedEventHandler with the addon as sender.
 */
using System;
using PELVARA.App.Portable.Business.Enums;
using PELVARA.App.Portable.Extensions;

namespace PELVARA.App.Portable.Business.Entities
{
    /// <summary>
    /// An addon offered with a product (such as a bicycle), with the value the user chose.
    /// Changing Value raises AddonChangedEventHandler.
    /// </summary>
    public class Addon
    {
        private string _value;

        public event EventHandler AddonChangedEventHandler = delegate { };

        public int Id { get; set; }
        public AddonType Type { get; set; }
        public bool IsMandatory { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsSelected { get; set; }
        public int Sort { get; set; }
        public int IconId { get; set; }
        public int MinValue { get; set; }
        public int MaxValue { get; set; }

        public string Value
        {
            get => _value;
            set
            {
                // Equal strings, including null to null, return early, so listeners only hear real
                // changes.
                if (_value == value) return;
                _value = value;
                AddonChangedEventHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        public static explicit operator Addon(Bob.DTO.BellaProduct.Addon json)
        {
            if (json == null) return null;
            var addon = new Addon
            {
                Id = json.Id,
                Type = (AddonType)json.Type,
                IsMandatory = json.IsMandatory,
                Name = json.Name,
                Description = json.Description,
                IsSelected = json.IsSelected,
                Sort = json.Sort,
                IconId = json.IconId,
                Value = json.Value,
            };
            // Runs after the initializer, so Value already holds the DTO's string when parsing
            // starts.
            addon.ParseProperties(json);
            addon.ParseValue();
            return addon;
        }
    }
}
