/*
 * Holds a titan ID for JSON; the serializer skips titanData.
 */
using Newtonsoft.Json;

public class TitanReference {
    [JsonIgnore]
    public TitanData titanData;

    public int titanID;

    public TitanReference() {
        
    }
    
    public TitanReference(int id) {
        titanID = id;
    }
}
