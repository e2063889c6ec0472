/*
 * Bends a label's text along a sine curve by moving its vertices each time the label fills its
 * geometry. Awake computes the phase from CurveStartAt and hooks PostFillListener to the label's
 * onPostFill. Every property setter stores its value and marks the label as changed, so the
 * geometry is rebuilt and warped again. The label's pivot sets where along x the curve begins.
 */
using JetBrains.Annotations;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class UILabelTextWarp : MonoBehaviour
{
    [SerializeField] private CurveStartPosition _curveStartAt;
    [SerializeField] private float _frequencyOffset;
    [SerializeField] private float _frequencyMultiplier;
    [SerializeField] private float _size;
    [SerializeField] private float _warpAmount;
    [SerializeField] private bool _is2d;

    private UILabel _label;
    /// <summary>
    /// Phase added to every angle. Only Awake, the CurveStartAt setter and
    /// RefreshLabelOnPostFillCallback recompute it, so a serialized _curveStartAt change takes
    /// effect only after one of them runs.
    /// </summary>
    private float _startOffsetInRadians;

    public enum CurveStartPosition
    {
        Top,
        Top_Centered,
        Center,
        Bottom,
        Bottom_Centered
    }

    public CurveStartPosition CurveStartAt
    {
        get { return _curveStartAt; }
        set
        {
            _curveStartAt = value;
            // The phase is recomputed before the refresh so the rebuilt vertices use it.
            CalculateStartOffset();
            RefreshLabel();
        }
    }

    public float FrequencyOffset
    {
        get { return _frequencyOffset; }
        set
        {
            _frequencyOffset = value;
            RefreshLabel();
        }
    }

    public float FrequencyMultiplier
    {
        get { return _frequencyMultiplier; }
        set
        {
            _frequencyMultiplier = value;
            RefreshLabel();
        }
    }

    public float Size
    {
        get { return _size; }
        set
        {
            _size = value;
            RefreshLabel();
        }
    }

    public float WarpAmount
    {
        get { return _warpAmount; }
        set
        {
            _warpAmount = value;
            RefreshLabel();
        }
    }

    public bool Is2D
    {
        get { return _is2d; }
        set
        {
            if (_is2d != value)
            {
                _is2d = value;
                RefreshLabel();
            }
        }
    }

    [UsedImplicitly]
    void Awake()
    {
        CalculateStartOffset();
        _label = GetComponent<UILabel>();
        _label.onPostFill += PostFillListener;
    }

    [UsedImplicitly]
    void OnDestroy()
    {
        if (_label != null)
        {
            _label.onPostFill -= PostFillListener;
			// After unhooking, the label is rebuilt once more so its text returns to an unwarped
			// shape.
			RefreshLabel();
        }
    }

    void PostFillListener(UIWidget widget, int offset, BetterList<Vector3> verts, BetterList<Vector2> uvs,
        BetterList<Color32> cols)
    {
        var vertexXStartOffset = GetStartingPointOffset(verts);
        var freqOffset = _frequencyOffset;
        freqOffset += _startOffsetInRadians;
        for (int i = 0; i < verts.size; ++i)
        {
            Vector3 v = verts[i];

            // Worked case: Top gives a phase of PI/2. With a left pivot, leftmost vertex at x=0,
            // zero frequency offset and multiplier 0.1, the first vertex has angle PI/2 and sin 1.
            // A vertex at x=10 has angle PI/2+1.
            var angle = freqOffset + (vertexXStartOffset + v.x) * _frequencyMultiplier;

            var sinAngle = Mathf.Sin(angle);
            switch (_curveStartAt)
            {
                // The centered variants shift the sine so the curve starts at zero displacement.
                // Top starts at sin 1, and minus 1 gives 0, so the text dips from its baseline by
                // up to twice _size.
                case CurveStartPosition.Top_Centered:
                    sinAngle--;
                    break;
                case CurveStartPosition.Bottom_Centered:
                    sinAngle++;
                    break;
            }
            // In 2D the vertical shift is sin*_size, and the horizontal shift follows the sign of
            // y. Vertices above and below the baseline therefore lean opposite ways, and
            // Mathf.Sign gives 1 for y=0. Otherwise both shifts are scaled by sin*_size.
            if (_is2d)
                v += new Vector3(-Mathf.Cos(angle)*Mathf.Sign(v.y)*_warpAmount, sinAngle*_size, 0);
            else
                v += new Vector3(-Mathf.Cos(angle)*_warpAmount, 1, 0)*sinAngle*_size;

            verts[i] = v;
        }
    }

    void RefreshLabel()
    {
        _label.MarkAsChanged();
    }

    void CalculateStartOffset()
    {
        switch (_curveStartAt)
        {
            case CurveStartPosition.Bottom:
            case CurveStartPosition.Bottom_Centered:
                _startOffsetInRadians = -Mathf.PI/2f;
                break;
            case CurveStartPosition.Top:
            case CurveStartPosition.Top_Centered:
                _startOffsetInRadians = Mathf.PI/2f;
                break;
            default:
                _startOffsetInRadians = 0;
                break;
        }
    }

    /// <summary>
    /// Returns the shift that makes the curve start at the text's pivot edge. For left pivots the
    /// leftmost vertex maps to 0, for right pivots the rightmost does, and centered pivots use x as
    /// is.
    /// </summary>
    float GetStartingPointOffset(BetterList<Vector3> verts)
    {
        switch (_label.pivot)
        {
            case UIWidget.Pivot.TopLeft:
            case UIWidget.Pivot.Left:
            case UIWidget.Pivot.BottomLeft:
                var minX = float.MaxValue;
                foreach (var vert in verts)
                {
                    if (vert.x < minX)
                        minX = vert.x;
                }
                return -minX;
            case UIWidget.Pivot.TopRight:
            case UIWidget.Pivot.Right:
            case UIWidget.Pivot.BottomRight:
                var maxX = float.MinValue;
                foreach (var vert in verts)
                {
                    if (vert.x > maxX)
                        maxX = vert.x;
                }
                return -maxX;
            default:
                return 0;
        }
    }

    void RefreshLabelOnPostFillCallback()
    {
        if (_label != null)
        {
            // Unhooking before rehooking keeps the listener from being attached twice.
            _label.onPostFill -= PostFillListener;
        }
        CalculateStartOffset();
        _label = GetComponent<UILabel>();
        _label.onPostFill += PostFillListener;
		RefreshLabel();
    }
}
