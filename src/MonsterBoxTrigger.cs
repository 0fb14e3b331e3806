using UnityEngine;

public class MonsterBoxTrigger : MonoBehaviour
{
    [CNName("触发的怪物盒子")]
    public GameObject monsterBox;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only objects on the player's layer, compared as the layer index stored in
    /// Data.self.playerLayer, activate the box; activation is never undone here.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            WDebug.WLog("玩家触发怪物盒子");
            monsterBox.SetActive(true);
        }
    }
}
