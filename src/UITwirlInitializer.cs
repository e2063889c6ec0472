/*
 * Sets up the animated twirl meshes of UI components once, at Start, based on the device class.
 * Low-end devices turn the meshes off and show a static texture instead. High-end devices give
 * each component a runtime copy of its source mesh. Every vertex of that copy carries the
 * component's scroll speed in uv2.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITwirlInitializer : MonoBehaviour {

	[SerializeField]
	MeshUIComponent[] meshUIComponents;

    [SerializeField]
    float scrollSpeedMedian;

    [SerializeField]
    float scrollSpeedVariance;
    // Use this for initialization
    void Start () {

        InitializeTwirlMeshes();

    }

    void InitializeTwirlMeshes()
    {

        // On a device that is not high-end, each mesh component stays disabled. If it has a
        // low-end texture, its RawImage shows that texture with the material cleared.
        if (InitDevice.isHighEnd == false)
        {
            for (int i = 0; i < meshUIComponents.Length; ++i)
            {
                meshUIComponents[i].enabled = false;

                if (meshUIComponents[i].lowEndTexture != null)
                {
                    UnityEngine.UI.RawImage ri = meshUIComponents[i].GetComponent<UnityEngine.UI.RawImage>();
                    if (ri != null)
                    {
                        ri.texture = meshUIComponents[i].lowEndTexture;
                        ri.material = null;
                    }
                }
            }


            return;
        }

        for(int i = 0;i < meshUIComponents.Length;++i)
        {
            
            // The copy is a new mesh, so uv2 is written to it and the shared source mesh stays
            // unchanged.
            Mesh m = new Mesh();
            Mesh sm = meshUIComponents[i].sourceMesh;

            m.name = "RuntimeMesh";
            m.vertices = sm.vertices;
            m.triangles = sm.triangles;                                 

            m.SetIndices(sm.GetIndices(0), sm.GetTopology(0), 0);
            m.normals = sm.normals;
            m.uv = sm.uv;


            List<Vector2> uv2 =  new List<Vector2>();
            Vector2 v2 = Vector2.zero;

            // The speed is scrollSpeedMedian plus a random offset within ±scrollSpeedVariance,
            // unless the component asks for a constant speed. With a median of 1 and a variance of
            // 0.2, each mesh gets a speed between 0.8 and 1.2.
            float res = scrollSpeedMedian;

            if(meshUIComponents[i].constantScrollSpeed == false)
            {
                res += Random.Range(-scrollSpeedVariance, scrollSpeedVariance);
            }

            for (int j = 0; j < m.uv.Length; ++j)
            {
                // Every vertex of one mesh gets the same value, speed in x and 0 in y.
                v2 = new Vector2(res , 0);
                uv2.Add(v2);
            }

            m.uv2 = uv2.ToArray();

            meshUIComponents[i].PrepareForRefresh();
            meshUIComponents[i].SetSourceMesh(m);
            // Components stay disabled while the meshes are assigned. The second loop then enables
            // them all together.
            meshUIComponents[i].enabled = false;


        }

        for (int i = 0; i < meshUIComponents.Length; ++i)
        {
            meshUIComponents[i].enabled = true;
        }
        
    }

}
