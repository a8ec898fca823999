// Stand-in for Photon networking: PhotonTargets.
public enum PhotonTargets { All, Others, MasterClient }
