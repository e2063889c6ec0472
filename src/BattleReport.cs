using System.Collections.Generic;

/// <summary>
/// A match summary for analytics: one named total per event.
/// </summary>
public class BattleReport
{
    public class BattleEvent
    {
        public string eventName;
        public string total;
    }

    public List<BattleEvent> events = new List<BattleEvent>();

    public void Add(string eventName, object total)
    {
        events.Add(new BattleEvent { eventName = eventName, total = total.ToString() });
    }
}
