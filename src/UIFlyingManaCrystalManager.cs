/*
 * Spawns a fixed set of crystal objects under this transform and flies them along curved paths to
 * a target. Init must run before Activate, since Activate walks the array that Init fills. Each
 * Activate reuses the same instances: it resets them to this transform's origin and starts a Go
 * tween along a three-point spline whose middle point lifts the path upward.
 */
using UnityEngine;

/// <summary>
/// This script is used to control the flying mana crystals. 
/// These appear when an ability is used and move towards the mana UI counter.
/// </summary>
public class UIFlyingManaCrystalManager : MonoBehaviour 
{
    #region Variables

    [SerializeField] private UIFlyingManaCrystalController flyingManaCrystalPrefab;
    [SerializeField] private Transform targetTransform;

    private UIFlyingManaCrystalController[] flyingManaCrystals;

    #endregion

    #region Public functions

    public void Init( int numberOfCrystals )
    {
        CreateCrystals( numberOfCrystals );
    }


    public void Activate() 
    {
        for(int i = 0; i < flyingManaCrystals.Length; i++) 
        {
            flyingManaCrystals[i].transform.localPosition = Vector3.zero;
            // The control point sits halfway between start and target, raised 10 to 49 units
            // (integer Random.Range excludes the max), which bows the spline upward.
            Vector3 controlPoint = flyingManaCrystals[i].transform.position + (targetTransform.position - flyingManaCrystals[i].transform.position) * 0.5f + Vector3.up * Random.Range(10, 50) ;
            Go.to( flyingManaCrystals[i].transform, Random.Range( 0.6f, 1f ), new GoTweenConfig()
                .positionPath( new GoSpline( new Vector3[]{ flyingManaCrystals[i].transform.position, controlPoint, targetTransform.position } ), false )
                .setEaseType( GoEaseType.SineInOut ) );
        }
    }

    #endregion


    #region Private functions

    void CreateCrystals(int numberOfCrystals)
    {
        flyingManaCrystals = new UIFlyingManaCrystalController[ numberOfCrystals ];
        for(int i = 0; i < numberOfCrystals; i++)
        {
            flyingManaCrystals[i] = Instantiate( flyingManaCrystalPrefab);
            flyingManaCrystals[i].transform.SetParent( transform, false );
            flyingManaCrystals[i].transform.position = targetTransform.position;
        }
    }

    #endregion
}
