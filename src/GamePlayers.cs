/*
 * Exposes the players and followCs arrays through the static self set in Awake, and keeps the
 * object alive across scene loads.
 */
using UnityEngine;

public class GamePlayers : MonoBehaviour
{
    public static GamePlayers self;
    [Header("游戏中使用的地面角色")]
    public GameObject[] players;
    [Header("游戏中使用的空中角色")]
    public FollowC[] followCs;
   
    [System.NonSerialized]
    public GameObject tryGameObj;

    void Awake()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
    }
}
