/// <summary>
/// A static data object whose text keys InitStrings fills with defaults built from its ID.
/// </summary>
public interface ILocalizedDataObject
{
    void InitStrings();
}
