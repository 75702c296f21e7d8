/*
 * Contract for a per-DataType cache: keyed Get and Set, a Handler that loads a key, and Reset.
 */
namespace Torvavan.Service
{
    public interface ICache
    {
        DataType DataType { get; }
        void Init();
        T Get<T>(string key) where T : class;
        void Set<T>(DataType datatype, string key, T data) where T : class;
        void Handler(string key);
        void Reset(DataType datatype);
    }
}
