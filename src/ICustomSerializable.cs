/// <summary>
/// A key object that stands for itself as a string, e.g. in CustomSerializableDictionary.
/// </summary>
public interface ICustomSerializable
{
    string GetIdentifier();
}
