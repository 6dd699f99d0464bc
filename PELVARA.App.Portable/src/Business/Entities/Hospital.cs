/*
 * Hospital entry carrying the fields of a predefined product so it can be shown through
 * IPredefinedPresentation.
 */
using System;
using PELVARA.App.Portable.Business.Interfaces;
using PELVARA.Bob.DTO;

namespace PELVARA.App.Portable.Business.Entities
{
    public class Hospital : IPredefinedPresentation
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Description { get; set; }
        public int IconId { get; set; }
        public int Sort { get; set; }
        public Bob.DTO.PredefinedProduct.PredefinedType Type { get; set; }
        /// <summary>
        /// Always a single entry, never a group.
        /// </summary>
        public bool IsGroup => false;
    }
}
