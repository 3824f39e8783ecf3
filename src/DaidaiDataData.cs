/*
 * Stores serialized hp and att fields behind plain Hp and Att properties.
 */
using UnityEngine;

[System.Serializable]
public class DaidaiDataData {
	
	
	[SerializeField]
	private int hp;
	
	[SerializeField]
	private int att;
	
	
	public int Hp {
		get {
			return this.hp;
		}
		set {
			this.hp = value;
		}
	}
	
	public int Att {
		get {
			return this.att;
		}
		set {
			this.att = value;
		}
	}
}
