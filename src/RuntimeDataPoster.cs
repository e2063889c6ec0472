/*
 * Declares an empty component flagged to run in the editor outside play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RuntimeDataPoster : MonoBehaviour
{

}
