/// <summary>
/// The match clock every peer shares: Photon's network time, which only moves forward.
/// </summary>
public class TimeManager : NetworkSingleTon<TimeManager>
{
    public double networkTime
    {
        get { return PhotonNetwork.time; }
    }
}
