using UnityEngine;


/// <summary>
/// Handle the text of the secret screen cell
/// </summary>
public class SecretScreenListCell : MonoBehaviour
{
    [SerializeField]
    private UILabel _lblTitle;
    [SerializeField]
    private UILabel _lblInfo;

    /// <summary>
    /// Activate the cell with the passed in text
    /// </summary>
    /// <param name="title">Title text for the cell</param>
    /// <param name="info">Detail text for the cell</param>
    public void SetCell(string title, string info)
    {
        // Either label is overwritten on every call.
        _lblTitle.text = title;
        _lblInfo.text = info;
    }
}
