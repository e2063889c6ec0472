/*
 * Gives this object's renderer material the chosen render queue, either at Start or after delay
 * seconds. Renderer.material returns this renderer's own instance, so other users of the material
 * keep their queue.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Renderer))]
public class SetMaterialRenderQueue : MonoBehaviour {
    public int renderQueue = 0;
    public float delay = 0;

    WaitForSeconds waitTime = null;

    void Start() {
        // A delay of zero or less applies the queue at once.
        if (delay > 0) {
            waitTime = new WaitForSeconds(delay);
            StartCoroutine(DelayedRenderQueue());
        } else {
            GetComponent<Renderer>().material.renderQueue = renderQueue;
        }
    }

    IEnumerator DelayedRenderQueue() {
        yield return waitTime;
        GetComponent<Renderer>().material.renderQueue = renderQueue;
    }
}
