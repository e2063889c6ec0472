/// <summary>
/// A country as the leaderboards show it: its English name and the name of its flag sprite under
/// Resources/CountriesTextures.
/// </summary>
public class Country
{
    public string name;
    public string flag;
}
