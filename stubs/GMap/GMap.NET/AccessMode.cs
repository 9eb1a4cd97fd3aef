// Stand-in for the map control library: how map tiles are fetched. The stand-in fetches none,
// so CacheOnly is the only mode it has.
namespace GMap.NET
{
    public enum AccessMode
    {
        CacheOnly
    }
}
