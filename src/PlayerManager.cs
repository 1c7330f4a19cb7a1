/*
 * Wraps the single Player created at construction and publishes itself as Instance. Coins and
 * tickets are added freely but spent only when the balance covers them. Two flags pass straight
 * through to Player, and MapLevel counts the unlocked maps in MapManager.
 */
using UnityEngine;

public class PlayerManager
{
    public static PlayerManager Instance;

    public Player player;

    public PlayerManager()
    {
        Instance = this;

        player = new Player();
    }

    /// <summary>
    /// 添加金币
    /// </summary>
    public void AddCoins(int num)
    {
        player.Coins += num;
    }

    /// <summary>
    /// 获取并减少金币
    /// </summary>
    public bool GetCoins(int num)
    {
        if (num <= player.Coins)
        {
            player.Coins-= num;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 添加钻石
    /// </summary>
    public void AddTickets(int num)
    {
        player.Tickets += num;
    }

    /// <summary>
    /// 获取并减少钻石
    /// </summary>
    public bool GetTickets(int num)
    {
        if (num <= player.Tickets)
        {
            player.Tickets-= num;
            return true;
        }
        return false;
    }

    public bool GameRated
    {
        get
        {
            return player.GameRated;
        }
        set
        {
            player.GameRated = value;
        }
    }

    public bool RemoveAds
    {
        get
        {
            return player.RemoveAds;
        }
        set
        {
            player.RemoveAds = value;
        }
    }

    /// <summary>
    /// Number of unlocked maps in MapManager's list. With only the first map unlocked it is 1.
    /// </summary>
    public int MapLevel
    {
        get
        {
            int level = 0;

            for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
            {
                if (!MapManager.Instance.mapList[i].Locked)
                {
                    level++;
                }
            }

            return level;
        }
    }
}
