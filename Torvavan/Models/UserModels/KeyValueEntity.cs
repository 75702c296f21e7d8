/*
 * A plain pair of an integer key and its text.
 */
namespace Torvavan.Models.UserModels
{
    public class KeyValueEntity
    {
        public int Key { get; set; }

        public string Value { get; set; }

    }
}
