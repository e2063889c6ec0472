using UnityEngine;

/// <summary>
/// Uv scroll.
/// Used for scrolling the uv of a material.  
/// This can be used for scrolling magma under stones, bubbles etc.  
/// </summary>
public class UvScroll : MonoBehaviour 
{

    public UnityEngine.Vector2 scrollSpeed = new Vector2();
    public bool pingPong = false;
    /// <summary>
    /// Used only in ping-pong mode, where it sets the maximum offset in each direction.
    /// </summary>
    public float pingPongScrollDistance = 0f;
    private UnityEngine.Vector2 scroll = new Vector2();
    private Material mat;
    private string materialProperty = "_MainTex";
    
    // Use this for initialization
	void Start () 
    {
        // A copy of the material is made so that changing its texture offset affects only this
        // renderer.
        mat = (Material) Instantiate(GetComponent<Renderer>().material);
        GetComponent<Renderer>().material = mat;
	}
	
    void FixedUpdate()
    {
        // In ping-pong mode the offset swings along a sine wave. For example, speed 2 with
        // distance 0.1 swings between -0.1 and +0.1 every π seconds.
        if(pingPong)
        {
            scroll.x = Mathf.Sin(Time.time*scrollSpeed.x)*pingPongScrollDistance;
            scroll.y = Mathf.Sin(Time.time*scrollSpeed.y)*pingPongScrollDistance;
        }
    }
    
	void Update() 
    {
        // In continuous mode the offset grows without limit. For example, speed (0.5, 0) for 2
        // seconds adds 1 to x, which is one full texture wrap.
        if(!pingPong)
        {
            scroll += scrollSpeed*Time.deltaTime;
		}
		// mat is null until Start has run.
		if(mat != null)
        {
            mat.SetTextureOffset(materialProperty, scroll);
        }
	}
}
