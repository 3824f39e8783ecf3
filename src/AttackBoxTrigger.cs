using UnityEngine;

public class AttackBoxTrigger : MonoBehaviour {

    public enum OwnerType
    {
        Player =0,
        Enemy = 1,
        Env,
    }

    public BoxCollider   box;

    // Use this for initialization
    void Start()
    {
        // The object is only disabled when no box was assigned. In that case the box starts off
        // and must be switched on for each attack.
        if (!box)
        {
            box = GetComponent<BoxCollider>();
            if (!box)
            {
                Debug.LogError("No collider set to AttackBoxTrigger");
            }

            gameObject.SetActive(false); 
        }


      }

    void OnTriggerEnter(Collider other)
    {
        Enemy_13 enemy13 = other.gameObject.GetComponent<Enemy_13>();
        if (enemy13)
        {
            enemy13.GoUnderAttacK();
        }
        MyEnemy enemy = other.gameObject.GetComponent<MyEnemy>();
        if (!enemy)
        {
            return;
        }

        // Damage is always the current hero's ATK, whatever the owner. Colliders with MyEnemy are
        // hit by it; Enemy_13 takes its own fixed hit above.
        int damage = GameManager.CurPigController.Props.ATK;
        enemy.UnderAttack(damage,5,new Vector2(0,0),false);
    }
}
