/*
 * Holds the serializable definition of one achievement: its kind, description, icon, a list of
 * per-level values and a MaximumValue that defaults to 1.
 */
using System;
using System.Collections.Generic;
using EasyMobile;
using UnityEngine;
[Serializable]
public class Achievement
{
    public enum eType {
        Socializer, Critic, Follower,
        Exterminator, Monstercrafter, Executor,
        Devourer, Victim_of_firework, Fan, Watcher, Sprinter,
        Athlete, Wrestler, Virtuoso, Mason, Rambler, Treasure_hunter,
        Masochist, Sadist, Undying, Trader,
        Goliath, David, Scapegoat, Predator
    }
    public eType Name;
    public string Description;
    public Sprite Icon;
    public List<int> LevelValue = new List<int>();
    public int MaximumValue = 1;
    /// <summary>
    /// The level count is the length of LevelValue, so an empty list gives zero levels.
    /// </summary>
    public int GetMaxLevel()
    {
        return LevelValue.Count;
    }
    
}
