using System;
using System.Collections.Generic;

/// <summary>
/// The matches right after the tutorial, played against the computer: match i after the tutorial
/// uses matches[i], the last one for any later.
/// </summary>
[Serializable]
public class PostTutorialMatches
{
    public List<PostMatch> matches = new List<PostMatch>();

    [Serializable]
    public class PostMatch
    {
        public float AiDifficulty;
    }
}
