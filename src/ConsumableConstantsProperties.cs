using System.Collections.Generic;

/// <summary>
/// Static data of one consumable: what one unit of it costs in each currency.
/// </summary>
public class ConsumableConstantsProperties
{
    public ConsumableConstants type;
    public Dictionary<GameCurrencyConstants, int> PricesPerUnit = new Dictionary<GameCurrencyConstants, int>();
}
