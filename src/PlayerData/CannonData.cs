using System;

namespace PlayerData
{
    /// <summary>
    /// A cannon's data: its health is the capture work (seconds at capture speed 1).
    /// </summary>
    [Serializable]
    public class CannonData
    {
        public int id;
        public int health;
        public int damage;
    }
}
