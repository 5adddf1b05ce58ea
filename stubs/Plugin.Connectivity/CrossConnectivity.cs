// Stand-in for Xam.Plugin.Connectivity's CrossConnectivity (the package is not served here): written from ZensaVik's callers;
// the phone is always online.
namespace Plugin.Connectivity
{
    public sealed class CrossConnectivity
    {
        CrossConnectivity()
        {
        }

        public static CrossConnectivity Current { get; } = new CrossConnectivity();
        public bool IsConnected { get; } = true;
    }
}
