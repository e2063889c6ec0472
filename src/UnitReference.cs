/*
 * Orb reference for units that stores only the orb ID.
 */
using Newtonsoft.Json;
using System;

[Serializable]
public class UnitReference : OrbReference{
    public UnitReference() : base() {}

    public UnitReference(int ID) {
        orbID = ID;
    }
}
