/*
 * Lists two read modes: cache-or-network and network-only.
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    };
}
