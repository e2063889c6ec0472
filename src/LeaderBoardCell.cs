/*
 * Draws one player's leaderboard row: rank, name, rating, level or a max-level badge, a highlight
 * for the player's own row, and a country flag loaded in the background. Cells are reused, so
 * OnRecycle stops a pending flag load and clears the old flag before the cell gets other data.
 */
using System.Collections;
using JetBrains.Annotations;
using UI;
using UnityEngine;

public class LeaderBoardCell : LeaderBoardCellBase<LeaderBoardCell.LeaderBoardCellData>
{
    public class LeaderBoardCellData : LeaderBoardCellBase.LeaderBoardCellBaseData
    {
        public LeaderBoardPlayer player;
        public bool highlightEnabled;
    }

    [SerializeField]
    private UILabel _positionLbl;
    [SerializeField]
    private UILabel _ratingLbl;
    [SerializeField]
    private UISprite _userHighlight;
    [SerializeField]
    private UISprite _paragonSprite;
    [SerializeField]
    private UILabel _levelLbl;
    [SerializeField]
    private UI2DSprite _flag;

    protected override void SetCell(LeaderBoardCellData data, bool measurePass)
    {
        // A measure pass sets nothing here.
        if (!measurePass)
        {
            _positionLbl.text = data.player.RankForDisplay.ToString();
            _nameLbl.text = data.player.name;
            _ratingLbl.text = data.player.RatingPoints.ToString();
            _userHighlight.enabled = data.highlightEnabled;
            // A level of int.MaxValue shows the badge and hides the number; any other level is
            // shown one higher, so a stored 9 reads 10.
            _paragonSprite.enabled = data.player.levelData.level == int.MaxValue;
            _levelLbl.enabled = !(data.player.levelData.level == int.MaxValue);
            _levelLbl.text = (data.player.levelData.level != int.MaxValue ? data.player.levelData.level + 1 : data.player.levelData.level).ToString();
            // Started by name so that OnRecycle can stop it by name. A null or empty country falls
            // back to "us".
            StartCoroutine("LoadFlag", string.IsNullOrEmpty(data.player.Country) ? "us" : data.player.Country);

        }
    }


    public override void OnRecycle()
    {
        if (gameObject.activeInHierarchy && enabled) {
            StopCoroutine("LoadFlag");
        }
        _flag.sprite2D = null;
    }

    [UsedImplicitly]
    private IEnumerator LoadFlag(string countryID) {

        Country countryData = CountryData.GetCountryForID(countryID);

        // An unknown country leaves the flag empty.
        if (countryData == null) {
            yield break;
        }

        ResourceRequest request = Resources.LoadAsync<Sprite>("CountriesTextures/" + countryData.flag);

        while (!request.isDone) {
            yield return null;
        }
        var result = request.asset as Sprite;
        if (result != null) {
            _flag.sprite2D = result;
        } else {
            ExtensionMethods.LogError("Cannot find flag with flag ID:" + countryData.flag, null);
        }

    }
}
