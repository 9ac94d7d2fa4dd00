// Stand-in for the Tapjoy SDK: the game only imports its namespace.
namespace Tapjoy
{
    internal static class TapjoyStandIn { }
}
