// Stand-in for NGUI's UILabel (NGUI, the UI kit): a widget showing `text`, kept as set (null becomes
// empty). printedSize is an estimate from the font size (16): half of it a character, all of it a line.
using System;
using UnityEngine;

public class UILabel : UIWidget {
    [SerializeField] string mText = "";
    int mFontSize = 16;

    public string text { get { return mText; } set { mText = value ?? ""; } }

    public Vector2 printedSize {
        get {
            string[] lines = mText.Split('\n');
            int longest = 0;
            foreach (string l in lines) longest = Math.Max(longest, l.Length);
            return new Vector2(longest * mFontSize * 0.5f, lines.Length * mFontSize);
        }
    }
}
