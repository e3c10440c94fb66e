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

    public static int MyClassCompareDate(int sc1, int sc2)
    {
        return sc1.CompareTo(sc2);
    }
}
