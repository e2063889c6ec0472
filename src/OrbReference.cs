/*
 * Serializable reference that stores only an orb ID; the linked IOrbData is excluded from JSON.
 */
using Newtonsoft.Json;
using System;

[Serializable]
public abstract class OrbReference {
    [JsonIgnore]
    public IOrbData orbData;

    public int orbID;
}

[Serializable]
public class SpellReference : OrbReference{
    public SpellReference() : base() { }
    public SpellReference(int ID) {
        orbID = ID;
    }
}
