/// <summary>
/// A static data object as the data editor lists it: by ID and by name.
/// </summary>
public interface ITitanEditorDataObject
{
    int titanEditorDataID { get; }
    string titanEditorDataName { get; }
}
