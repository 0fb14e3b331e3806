using UnityEngine;

public class MonsterBox : MonoBehaviour
{
    [Header("盒子中的怪物")]
    public Enemy[] enemyMonsterList;
    [CNName("盒子刚体")]
    public Rigidbody mRigidbody;

    // Start is called before the first frame update
    void Start()
    {
        // Falls back to a Rigidbody on this same object when none is assigned in the Inspector.
        if (mRigidbody == null)
        {
            mRigidbody = this.GetComponent<Rigidbody>();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
