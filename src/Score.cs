/*
 * Holds a running score and raises OnScoreChanged with the new value on every set, including each
 * Add call, because Add goes through the setter.
 */
using UnityEngine;

public class Score
{
    public delegate void ScoreChanged(int newScore);
    public event ScoreChanged OnScoreChanged;

    private int _CurrentScore;
    public int CurrentScore
    {
        get { return _CurrentScore; }
        set { _CurrentScore = value; SendScoreChangedEvent(); }
    }

    public void Add(int valueToAdd)
    {
        CurrentScore += valueToAdd;
    }

    public void SendScoreChangedEvent()
    { 
        if (OnScoreChanged != null)
        {
            OnScoreChanged(CurrentScore);
        }
    }
}
