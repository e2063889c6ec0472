/*
 * Holds an inspector-assigned Text and blanks its text when the component wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAIOrbInfoController : MonoBehaviour
{   
    [SerializeField]
    private Text textField;

    private string aiInfoString = string.Empty;
    private bool isActive = false;

    private void Awake()
    {
        textField.text = string.Empty;
    }
}
