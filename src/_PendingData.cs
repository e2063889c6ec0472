// TEMPORARY: declarations of classes other people write, only what the static data layer uses
// of them, so that its files compile on their own. The lead deletes this file at merge.

public class LocalPlayer
{
    public enum ExperienceType { Normal, Paragon }
}

public class AncientUnit
{
}

public class GameManager
{
    public static GameManager instance;
    public GameData GameData;
}

public abstract class SpellEffectStatChange : SpellEffect
{
    public DestructibleStatType statType;
}
