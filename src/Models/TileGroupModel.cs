/*
 * Describes a titled, expandable group of tile models and its grid size. The grid size is written
 * and read through a custom JSON size converter.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text.Json.Serialization;
using RyzStudio.Text.Json;

namespace RokettoLaunch.Models
{
    public class TileGroupModel
    {
        public string Title { get; set; }
        public bool IsExpanded { get; set; }

        public List<TileModel> Items { get; set; } = new List<TileModel>();

        [JsonConverter(typeof(JsonSizeConverter))]
        public Size GridSize { get; set; } = new Size();
    }
}
