/*
 * Damages the current player with a fixed value, set by init, when a trigger tagged Player enters
 * this hit box.
 */
using UnityEngine;
/// <summary>
/// 怪物攻击盒
/// </summary>
public class EnemyAttBox : MonoBehaviour {

	public int att;
	public EnemyAttBox(){
	}

	public void init(int att){
		this.att = att;
	}

	public void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "Player") { 
			Bear0Controller m_p = other.GetComponent<Bear0Controller> ();
			// Only the controller GameManager currently holds takes damage; other objects tagged
			// Player are ignored.
			if (m_p != null && m_p.Equals(GameManager.CurPigController))
			{
				m_p.UnderAttack(att);
			}
		}
	}

	private void setPlayerHit(Bear0Controller m_p,int att)
	{
        if (m_p.transform.position.x < this.gameObject.transform.position.x)
        {
            m_p.setDir(1);
        }
        else
        {
            m_p.setDir(-1);
        }
        m_p.UnderAttack(att);
	}

}
