/// <summary>
/// Where ScrollView.SetSelection puts the selected item in the view: None and Top at its start,
/// Center in its middle, BottomRight at its end.
/// </summary>
public enum ContainerPivot
{
    None,
    Top,
    Center,
    BottomRight
}
