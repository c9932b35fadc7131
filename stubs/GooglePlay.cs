// Stand-in for the Google Play games plug-in (sign-in and leaderboards): sign-in always succeeds here, and each leaderboard keeps the best score sent to it.
using System;
using System.Collections.Generic;

public class Singletone<T> where T : new()
{
    static T single;

    public static T instance
    {
        get
        {
            if (single == null) single = new T();
            return single;
        }
    }
}

public class GooglePlayEvents
{
    Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

    public void addEventListener(string eventName, Action handler)
    {
        if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Action>();
        listeners[eventName].Add(handler);
    }

    protected void dispatch(string eventName)
    {
        if (!listeners.ContainsKey(eventName)) return;
        foreach (Action handler in listeners[eventName].ToArray()) handler();
    }
}

public class GooglePlayConnection : GooglePlayEvents
{
    public void connect() { dispatch("player_connected"); }
}

public class GooglePlayManager : GooglePlayEvents
{
    Dictionary<string, int> best = new Dictionary<string, int>();

    public void submitScoreById(string leaderboardId, int score)
    {
        if (!best.ContainsKey(leaderboardId) || score > best[leaderboardId]) best[leaderboardId] = score;
    }

    /// <summary>
    /// No leaderboard screen is shown here, unlike the plug-in, which opens the Play Games
    /// leaderboards; the call only dispatches score_request_received to listeners.
    /// </summary>
    public void showLeaderBoardsUI() { dispatch("score_request_received"); }

    public GPLeaderBoard GetLeaderBoard(string leaderboardId)
    {
        return best.ContainsKey(leaderboardId) ? new GPLeaderBoard(leaderboardId, best[leaderboardId]) : null;
    }
}

public class GPLeaderBoard
{
    public string id;
    public int score;

    public GPLeaderBoard(string id, int score)
    {
        this.id = id;
        this.score = score;
    }

    public override string ToString() { return id + ": " + score; }
}

public enum GPCollectionType { GLOBAL, FRIENDS }
