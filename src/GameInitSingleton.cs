/*
 * Lazily creates one shared instance that hands out three layouts of UI positions. Each layout is
 * built on first request and then cached, so later calls return the same list object.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameInitSingleton
{
    private List<Vector2> SequencePos;

    private List<Vector2> ChoicePos;

    private List<Vector2> WordMenuPos;

    private static GameInitSingleton _Instance = null;

    public static GameInitSingleton Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new GameInitSingleton();
                if (_Instance == null)
                {
                    Debug.LogError("error!!!!!");
                }
            }
            return _Instance;
        }
    }

    /// <summary>
    /// A 5 by 5 grid, filled column by column, with x stepping by 73 from -200 and y stepping by
    /// -60 from -270; for x=1 and y=2 the point is (-127, -390).
    /// </summary>
    public List<Vector2> GetSequencePos()
    {
        if (SequencePos == null)
        {
            SequencePos = new List<Vector2>();
            for (int x = 0; x < 5; ++x)
            {
                for (int y = 0; y < 5; ++y)
                {
                    Vector2 Pos = new Vector2((x * 73) - 200, (y * -60) - 270);
                    SequencePos.Add(Pos);
                }
            }
            return SequencePos;
        }
        return SequencePos;
    }

    /// <summary>
    /// Four slots in a column at x = -4, with y at -650, -545, -440 and -335. Callers receive the
    /// cached list itself, so ChoiceGame copies it before removing entries.
    /// </summary>
    public List<Vector2> GetCoicePos()
    {
        if (ChoicePos == null)
        {
            ChoicePos = new List<Vector2>();
            for (int x = 0; x < 4; ++x)
            {
                Vector2 Pos = new Vector2(-4, (x * 105) - 650);
                ChoicePos.Add(Pos);
            }
            return ChoicePos;
        }
        return ChoicePos;
    }

    /// <summary>
    /// Ten rows at x = 0, with y running from -200 to 70 in steps of 30.
    /// </summary>
    public List<Vector2> GetWordMenuPos()
    {
        if (WordMenuPos == null)
        {
            WordMenuPos = new List<Vector2>();
            for (int i = 0; i < 10; ++i)
            {
                Vector2 Pos = new Vector2(0, (i * 30) - 200);
                WordMenuPos.Add(Pos);
            }
            return WordMenuPos;
        }
        return WordMenuPos;
    }
}
