using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script is used to control the mana effect witch sweep through the mana UI counter
/// when an ability is used.
/// </summary>
public class UISpendManaTrailEffectController : MonoBehaviour 
{
    #region Variables

    [SerializeField] private AnimationCurve scrollCurve;

    MeshUIComponent[] meshes;
    RawImage[] rawImages;


    float animationDuration = 0.75f;

    ///The indicies list is used as the base for the index selection. This needs to be in the same index order as
    ///RawImages in the prefab.
    private List<int> indices = new List<int>();
    private List<int> tempIndices;

    #endregion

    #region Monobehaviour functions

    void Awake()
    {
        meshes = GetComponentsInChildren<MeshUIComponent>();
        rawImages = new RawImage[meshes.Length];

        for(int i =0; i < meshes.Length; i++)
        {
            rawImages[i] = meshes[i].GetComponent<RawImage>();
            indices.Add(i);

            // To prevent reference bug
            var mat = new Material(rawImages[i].material);
            mat.name = "RuntimeMat_" +i;
            rawImages[i].material = mat;

        
        }

        tempIndices = new List<int>(indices);
    }

	void Start () 
    {
        Init();
	}

    #endregion

    #region Public functions

    public void Init()
    {
        for (int i = 0; i < meshes.Length; i++)
        {
            // Hides every trail until Activate picks which ones to show.
            meshes[i].SetSourceMesh( meshes[i].sourceMesh );
			rawImages[i].enabled = false;
        }
    }


    /// Selects 3 random unique indices from the 'indices' list
    int[] SelectRandomFromList()
    {
        // Needs at least three MeshUIComponent children, since three distinct indices are drawn.
        int[] toReturn = new int[ 3 ];
        tempIndices = new List<int>( indices );
        for(int i = 0; i < toReturn.Length; i++)
        {
            toReturn[i] = tempIndices[ Random.Range( 0, tempIndices.Count ) ];
            // Removing the drawn value keeps the three picks unique, as indices holds each child
            // index once.
            tempIndices.Remove( toReturn[i] );
        }
        return toReturn;
    }


    public void Activate()
    {
        int[] selectedIndices = SelectRandomFromList();

        // Enable the selected RawImages and disable the others
        for(int i = 0; i < rawImages.Length; i++ )
        {
            if( selectedIndices.Contains( i ) )
                rawImages[ i ].enabled = true;
			else
				rawImages[ i ].enabled = false;
        }

        StartCoroutine( HandleTrailScrolls( selectedIndices ) );
    }


    IEnumerator HandleTrailScrolls ( int[] indicies )
    {
        for (int i = 0; i < indicies.Length; i++)
        {
            StartCoroutine( DoScroll( indicies[i] ) );
            // Staggers the three trails by 0.03 to 0.08 s so they do not sweep in lockstep.
            yield return new WaitForSeconds( Random.Range( 0.03f, 0.08f ) );
        }
    }

    IEnumerator DoScroll( int idx )
    {
        float t =0;
        while (t <1)
        {
            // Offset the uv coordinate to create the illusion of the stroll
            var uvOffset = new Vector2( 0, scrollCurve.Evaluate( t ) );
            rawImages[idx].material.SetTextureOffset( "_MainTex", uvOffset );
            // t runs from 0 to 1 over animationDuration (0.75 s), so scrollCurve is read across
            // that span.
            t += Time.deltaTime / animationDuration;
            yield return null;
        }

        // Disable the raw image and prepare it for the next use
        rawImages[idx].enabled = false;

    }

    #endregion
}
