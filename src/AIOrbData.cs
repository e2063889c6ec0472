/// <summary>
/// Empty class with only a public parameterless constructor.
/// </summary>
public class AIOrbData {
    public AIOrbData() {
    }
}
