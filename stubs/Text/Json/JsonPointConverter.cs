// Stand-in for the outside library's JSON converters of Point and Size: each is written as the
// text "X,Y" (or "Width,Height") and read back from it.
using System;
using System.Drawing;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace RyzStudio.Text.Json
{
    public class JsonPointConverter : JsonConverter<Point>
    {
        public override Point Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            string[] parts = (reader.GetString() ?? string.Empty).Split(',');
            if (parts.Length != 2 || !int.TryParse(parts[0], out int x) || !int.TryParse(parts[1], out int y))
                throw new JsonException("Expected two whole numbers: " + reader.GetString());
            return new Point(x, y);
        }

        public override void Write(Utf8JsonWriter writer, Point value, JsonSerializerOptions options) => writer.WriteStringValue(value.X + "," + value.Y);
    }

    public class JsonSizeConverter : JsonConverter<Size>
    {
        private readonly JsonPointConverter pointConverter = new JsonPointConverter();

        public override Size Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => (Size)pointConverter.Read(ref reader, typeof(Point), options);

        public override void Write(Utf8JsonWriter writer, Size value, JsonSerializerOptions options) => pointConverter.Write(writer, (Point)value, options);
    }
}
