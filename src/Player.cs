/*
 * A serializable record of one room player, and the constructor leaves honor at 0.
 */
using System;

[Serializable]
public class Player
{
    public int id;
    public string name;
    public int score;
    public int honor;

    public Player(int playerId, string playerName, int playerScore)
    {
        id = playerId;
        name = playerName;
        score = playerScore;
    }

    /// <summary>
    /// Compares in ascending order, so CompareScore(3, 5) returns -1.
    /// </summary>
    public static int CompareScore(int score1, int score2)
    {
        return score1.CompareTo(score2);
    }
}
