// Stand-in for Photon networking: PhotonNetwork. No server: one client alone in its room.
public static class PhotonNetwork
{
    public static bool isMasterClient { get { return true; } }
}
